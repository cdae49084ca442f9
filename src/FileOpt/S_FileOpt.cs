/*
 * Static file helpers. Deleting, writing, creating and checking all resolve a name by appending it
 * to Application.persistentDataPath, so the name must include its extension. Each of these first
 * calls getDirPatch, so dirPath is set before use. ReadFile works differently: it loads a
 * TextAsset from Resources by name and returns its text, or an empty string when nothing is found.
 */
using UnityEngine;
using System.IO;

namespace FileOpt {
    /// <summary>
    /// 文件操作的封装类
    /// </summary>
    public class S_FileOpt : MonoBehaviour {

        //已创建的文件名需要带上文件后缀。

        //文件路径
        static private string dirPath;

        /// <summary>
        /// Rebuilt on every call, so the path is set even though the static field starts out null.
        /// </summary>
        private static void getDirPatch() {
            dirPath = Application.persistentDataPath + "/";
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <returns>The file.</returns>
        /// <param name="file_name">File name.</param>
        static public bool DeleteFile(string file_name) {
            getDirPatch();
            // Returns false when the file doesn't exist, so deleting the same name twice gives
            // true and then false.
            if (dirPath != null && dirPath.Length > 0 && File.Exists(dirPath + file_name)) {
                //判断是否存在固定文件，存在则清空
                File.Delete(dirPath + file_name);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 写入文件
        /// </summary>
        /// <returns><c>true</c>, if file was written, <c>false</c> otherwise.</returns>
        /// <param name="file_name">File name.</param>
        /// <param name="_data">Data.</param>
        /// <param name="_secrect">If set to <c>true</c> secrect.</param>
        static public bool WriteFile(string file_name, string _data, bool clear_file, bool _secrect = false) {
            getDirPatch();
            if (!string.IsNullOrEmpty(dirPath) && dirPath.Length > 0) {
                //判断是否存在固定文件，存在则清空
                FileStream fs;
                // OpenOrCreate writes from the start without truncating: writing "abc" over a
                // 10-character file leaves its last 7 characters in place, while Create empties
                // the file first.
                if (!clear_file) {
                    fs = new FileStream(dirPath + file_name, FileMode.OpenOrCreate, FileAccess.Write);
                } else {
                    fs = new FileStream(dirPath + file_name, FileMode.Create, FileAccess.Write);
                }

                StreamWriter sw = new StreamWriter(fs);
                if (_secrect)
                    _data = SCString(_data);
                sw.Write(_data);
                // Closing the writer flushes it and closes the underlying FileStream.
                sw.Close();
                return true;
            }

            return false;
        }

        /// <summary>
        /// 读取文件
        /// </summary>
        static public string ReadFile(string file_name) {
            TextAsset textAsset = Resources.Load<TextAsset>(file_name);
            if (textAsset != null) {
                return textAsset.text;
            }
            return string.Empty;
        }


        /// <summary>
        /// Returns its input unchanged, so passing _secrect as true writes the same text as false.
        /// </summary>
        private static string SCString(string _data) {
            return _data;
        }

        private static string UnSCString(string _data) {
            return _data;
        }

        /// <summary>
        /// 创建空文件,参数为包括文件后缀的文件名
        /// </summary>
        static public bool CrateFile(string file_name) {
            getDirPatch();
            if (!string.IsNullOrEmpty(dirPath) && dirPath.Length > 0) {
                //判断是否存在固定文件，不存在则创建
                if (File.Exists(dirPath + file_name) == false) {
                    File.CreateText(dirPath + file_name).Close();
                    return true;
                } else {
                    Debug.LogError("文件" + file_name + "已经存在,未进行任何操作！");
                }
            }
            return false;
        }

        /// <summary>
        /// 检查文件文件是否存在
        /// </summary>
        /// <returns><c>true</c>, if exist was filed, <c>false</c> otherwise.</returns>
        /// <param name="file_name">File name.</param>
        static public bool FileExist(string file_name) {
            getDirPatch();

            if (!string.IsNullOrEmpty(dirPath) && dirPath.Length > 0 && File.Exists(dirPath + file_name))
                return true;

            return false;
        }

    }
}
