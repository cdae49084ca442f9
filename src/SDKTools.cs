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
                // Create empties an existing file, so a shorter write leaves no old bytes behind.
                FileStream f = new FileStream(dirPath + fileName, FileMode.Create, FileAccess.Write);
                StreamWriter stream = new StreamWriter(f, Encoding.UTF8);
                // WriteLine adds a newline, which ReadFile takes off again.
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
                string temp = sr.ReadToEnd();
                sr.Close();
                return temp.EndsWith(System.Environment.NewLine) ? temp.Substring(0, temp.Length - System.Environment.NewLine.Length) : temp;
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
