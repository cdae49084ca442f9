using UnityEngine;
using System.IO;
using System.Text;


public class SDKTools : MonoBehaviour {

    /// <summary>
    /// The trailing "/" lets file names be appended directly.
    /// </summary>
    private static string dirPath = Application.persistentDataPath + "/";

    /// <summary>
    /// 写入文件
    /// </summary>
    /// <returns>The file.</returns>
    /// <param name="fileName">File name.</param>
    /// <param name="contant">Contant.</param>
    public static void WriteFile(string fileName, string contant) {
        if (!string.IsNullOrEmpty(dirPath)) {
            if (!string.IsNullOrEmpty(fileName)) {
                // OpenOrCreate keeps the old length, so a shorter write leaves old bytes after the
                // new line.
                FileStream f = new FileStream(dirPath + fileName, FileMode.OpenOrCreate, FileAccess.Write);
                StreamWriter stream = new StreamWriter(f, Encoding.UTF8);
                // WriteLine adds a newline. ReadFile returns only the first line, so text with
                // line breaks comes back cut short.
                stream.WriteLine(contant);
                stream.Close();
            } else {
                Debug.LogError("文件名不能空！");
            }
        } else {
            Debug.LogError("写入文件出现异常！");
        }
    }


    /// <summary>
    /// 读取文件
    /// </summary>
    /// <returns></returns>
    public static string ReadFile(string fileName) {
        if (!string.IsNullOrEmpty(dirPath)) {
            // A missing file logs an error and returns an empty string.
            if (File.Exists(dirPath + fileName)) {
                StreamReader sr = File.OpenText(dirPath + fileName);
                string temp = sr.ReadLine();
                sr.Close();
                return temp;
            } else {
                Debug.LogError("读取的文件不存在！");
                return string.Empty;
            }
        } else {
            Debug.LogError("读取文件出现异常！");
            return string.Empty;
        }
    }
}
