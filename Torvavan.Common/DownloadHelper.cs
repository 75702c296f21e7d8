using System;
using System.IO;
using System.Net;
using System.Reflection;

namespace Torvavan.Common
{
    public class DownloadHelper
    {
        /// <summary>
        /// 从Internet下载文件到指定位置
        /// </summary>
        public static bool HttpDownloadFile(string url, string path)
        {
            try
            {
                // Creates the target folder first so FileStream can create the file. A bare file
                // name has no folder part and goes to the current folder.
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir) && !Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                //发送请求并获取相应回应数据
                using HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                using Stream responseStream = response.GetResponseStream();
                //创建本地文件写入流
                using Stream stream = new FileStream(path, FileMode.Create);
                // Copies in 1 KB chunks until Read returns 0 at end of stream.
                byte[] bArr = new byte[1024];
                int size = responseStream.Read(bArr, 0, bArr.Length);
                while (size > 0)
                {
                    stream.Write(bArr, 0, size);
                    size = responseStream.Read(bArr, 0, bArr.Length);
                }
                // The using declarations also close the streams and the response after an
                // exception; the partial file then remains.
                stream.Close();
                responseStream.Close();
                return true;
            }
            catch (Exception e)
            {
                Logger.Error(MethodBase.GetCurrentMethod().Name, e);
                // The URL is logged separately so the failing download can be identified.
                Logger.Info(url);
            }
            return false;
        }
    }
}
