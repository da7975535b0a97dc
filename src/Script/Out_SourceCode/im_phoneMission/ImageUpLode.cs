/*
 * Uploads a file as a multipart/form-data POST on a background task and turns the server's reply
 * into a full address. BegineSend starts UploadRequest on the thread pool and schedules EndSending
 * on the caller's synchronization context. UploadRequest streams the file in 1024-byte chunks,
 * updating progress and calling MyAcatarView.StartUpload after each one. Callers poll IsDone and
 * ASKprogress. Once EndSending has run, they read the address from RetunUrl or get it through
 * MyAcatarView.EndUpload.
 */
using System.IO;
using System.Net;
using System;
using System.Threading;
using System.Text;
using UnityEngine;
public class ImageUpLode
{
    public delegate string UploadRequestDelegate(string url, FileStream _fileStream, string fileName);
    public UploadRequestDelegate UpdateFun;
    public const string POST_URL = "http://upload.example/servlet/UploadFile";
    public  const string RETURN_HAND = "http://upload.example";
    public bool ISbegine;
    public string OutUrl = string.Empty;
    public const int  Min_buffer_Size = 1024;
    /// <summary>
    /// The upload thread writes this and ASKprogress reads it without locking; it holds the
    /// fraction, 0 to 1, of file bytes sent.
    /// </summary>
    private float  progress;
    /// <summary>
    /// The Task&lt;string&gt; started by BegineSend; IsDone and EndSending cast it back.
    /// </summary>
    private IAsyncResult Resyult;

    public float ASKprogress()
    {
        return progress;
    }

    public bool IsDone() 
    {
        // Returns false before BegineSend, since Resyult is unset then. IsCompleted is also true
        // for a faulted task.
        if (!ISbegine)
            return false;

        return Resyult.IsCompleted;
    }

    public string RetunUrl()
    { 
      return OutUrl;
    }

    public string UploadRequest(string url, FileStream _fileStream, string fileName)  
    {
        string returnStr = string.Empty;
        int total = 0;
        FileStream m_fileStream = _fileStream;  
        BinaryReader br = new BinaryReader(m_fileStream);
        //表单边界字符串  
        string boundaryStr = "----------" + DateTime.Now.Ticks.ToString("x");  
 
        // The boundary is ten dashes plus the current time's tick count in hex. The closing marker
        // adds a trailing -- as multipart requires.
        byte[] endBoundary =  System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundaryStr + "--\r\n");  
          
        //表单格式  
        StringBuilder sb = new StringBuilder();  
        sb.Append("--");  
        sb.Append(boundaryStr);  
        sb.Append("\r\n");  
        sb.Append("Content-Disposition: form-data; name=\"");  
        sb.Append("file");  
        sb.Append("\"; filename=\"");  
        sb.Append(fileName);  
        sb.Append("\"");  
        sb.Append("\r\n");  
        sb.Append("Content-Type: "); 
        sb.Append("application/octet-stream");   
        sb.Append("\r\n");  
        sb.Append("\r\n");  
        string strPostHeader = sb.ToString();  
 
        // Part header naming the form field file and the given file name, encoded as UTF-8.
        byte[] postHeaderBytes = Encoding.UTF8.GetBytes(strPostHeader);  
        // 根据uri创建HttpWebRequest对象  
        HttpWebRequest httpReq = (HttpWebRequest)WebRequest.Create(new Uri(url));  
        httpReq.Method = "POST";  
        //对发送的数据不使用缓存  
        httpReq.AllowWriteStreamBuffering = false;  
        //设置获得响应的超时时间（30秒）  
        httpReq.Timeout = 30000;  
        httpReq.ContentType = "multipart/form-data; boundary=" + boundaryStr;  
        // With write buffering off, ContentLength must equal exactly the header, file and closing
        // boundary bytes written below.
        long length = m_fileStream.Length + postHeaderBytes.Length + endBoundary.Length;  
        long fileLength = m_fileStream.Length;  
        httpReq.ContentLength = length;
        try  
        {

            int bufferLengthMax = 1024;                                          //   每次写入大小    
            byte[] bufferbyte = new byte[bufferLengthMax];  
            DateTime startTime = DateTime.Now;  
           

            //从文件中读取bufferLength长度字节  
            int size = br.Read(bufferbyte, 0, bufferLengthMax);  
            //创建表单第一行表示文件参数的头  
            Stream postStream = httpReq.GetRequestStream();  
            postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);  
            // Example: a 2500-byte file goes out as 1024, 1024 and 452 bytes, giving progress
            // 0.4096, 0.8192 and 1.0. A zero-length file sends no chunk and leaves progress
            // unchanged.
            while (size > 0)
            {
                progress = (float)(total + size)/(float)fileLength;
                 total += size;  
             //将buffer写入httpwebrequest  
                postStream.Write(bufferbyte, 0, size);  

             // 读起下一块  
                size = br.Read(bufferbyte, 0, bufferLengthMax);  

                MyAcatarView.StartUpload(progress);
            }


                      
            postStream.Write(endBoundary, 0, endBoundary.Length);  
            postStream.Close();
            //发送完毕，获得响应  
            using (WebResponse wr = httpReq.GetResponse())
            {
                //获得响应流  
                Stream s = wr.GetResponseStream();  
                StreamReader sr = new StreamReader(s);  
                // Only the first line of the response body is returned.
                returnStr = sr.ReadLine();      
                s.Close();  
                sr.Close();  
            }
        }  
        catch (Exception ex)  
        {  
            // Errors become the returned string; it does not start with '/', so EndSending leaves
            // OutUrl empty.
            returnStr =  ex.Message + ex.StackTrace;  
        }  
        finally 
        {  
            // The caller's stream is closed here in every case, so it cannot be reused after the
            // call.
            m_fileStream.Close();  
            br.Close();  
        }
        return returnStr;
    }  


    public void BegineSend(string url, FileStream _fileStream, string fileName)
    { 
       UpdateFun=new UploadRequestDelegate(UploadRequest);
       // Task.Run yields a Task<string>, stored as IAsyncResult. FromCurrentSynchronizationContext
       // needs a synchronization context on the calling thread, and the continuation runs there.
       Resyult = System.Threading.Tasks.Task.Run(() => UpdateFun(url, _fileStream, fileName));//在后台上传, 完成后在主线程 EndSending
       ((System.Threading.Tasks.Task<string>)Resyult).ContinueWith(t => EndSending(t), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
       ISbegine = true;
       Message.Client.Instance().AveterFileName = string.Empty;

       MyAcatarView.StartUpload(0.0f);

     
    }

    public void EndSending(IAsyncResult result)
    {
        // Result does not block here, because the continuation runs only after the task has
        // completed.
        string url = ((System.Threading.Tasks.Task<string>)result).Result;
        for (int i = 0; i < 10000000;i++ )
        {
            // Only a reply starting with '/' counts as a path: it is prefixed with RETURN_HAND and
            // passed to MyAcatarView.EndUpload. Anything else clears OutUrl. The loop body breaks
            // on its first pass.
            if (string.IsNullOrEmpty(url) || url[0] != '/')
            {
                OutUrl = string.Empty;
                break;
            }
            else
            {
                OutUrl = RETURN_HAND + url;
                MyAcatarView.EndUpload(OutUrl );
                 break;
            }
        }

    }
    }
