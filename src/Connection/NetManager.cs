/*
 * Builds and sends HTTP requests and turns responses and failures into application exceptions.
 * SendHttpRequest configures an HttpWebRequest from a CloudBoxRequest through GetHttpRequest. It
 * writes any POST body either from a byte array or by streaming from an opened stream, and
 * converts every transport failure into a ConnectionException. RetrieveJsonObjectFromResponse
 * checks the content type itself before reading and deserializing the body. HttpUploadFile is a
 * separate path that hand-builds a multipart body for one byte range of a file.
 */
namespace CloudBox.Connection
{
    using log4net;
    using CloudBox.Context;
    using CloudBox.Utils;
    using CloudBox.Helpers;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using System.Reflection;
    using log4net.Core;


    public class NetManager
    {
        private const string CONTENT_TYPE_JSON = "application/json";
        private const string CONTENT_TYPE_JSOPN = "application/jsopn";
        private const string CONTEXT_TYPE_TEXT = "text/plain";
        private static readonly ILog log = LogManager.GetLogger(typeof(NetManager));
        /// <summary>
        /// Computed once per process from the OS version string and the first three parts of this
        /// assembly's version. It is sent on requests built by GetHttpRequest; HttpUploadFile does
        /// not set it.
        /// </summary>
        private static readonly string USER_AGENT = "Mozilla/5.0 (" + Environment.OSVersion + "; CloudBox-" + Assembly.GetExecutingAssembly().GetName().Version.ToString(3) + ")";

        /// <summary>
        /// Prefix match, so a header such as text/plain; charset=utf-8 passes. A mismatch throws
        /// through the string constructor of ConnectionException, which leaves the connected state
        /// untouched.
        /// </summary>
        private static void checkContentType(HttpWebResponse response, string type)
        {
            if (!response.ContentType.StartsWith(type))
            {
                throw new ConnectionException("json response content type error: " + response.ContentType);
            }
        }

        /// <summary>
        /// Non-throwing form of CheckContentTypeIsJson. Either JSON prefix is accepted, matched
        /// with StartsWith, so charset parameters do not matter.
        /// </summary>
        public static bool checkJson(HttpWebResponse response)
        {
            if (!response.ContentType.StartsWith(CONTENT_TYPE_JSON) && !response.ContentType.StartsWith(CONTENT_TYPE_JSOPN))
            {
                return false;
            }
            return true;
        }

        public static void CheckContentTypeIsJson(HttpWebResponse response)
        {
            if (!response.ContentType.StartsWith(CONTENT_TYPE_JSON) && !response.ContentType.StartsWith(CONTENT_TYPE_JSOPN))
            {
                throw new ConnectionException("json response content type error: " + response.ContentType);
            }
        }

        public static void CheckContentTypeIsText(HttpWebResponse response)
        {
            checkContentType(response, CONTEXT_TYPE_TEXT);
        }

        /// <summary>
        /// Compares the enum values for exact equality, so a 204 where 200 is expected still
        /// throws. The message embeds the request's ToString.
        /// </summary>
        public static void ConfirmStatusCode(HttpStatusCode expectedStatusCode, HttpStatusCode statusCode, CloudBoxRequest request)
        {
            if (!statusCode.Equals(expectedStatusCode))
            {
                throw new ServerException("After sending an request " + request + " server gived a response with return code: " + statusCode);
            }
        }

        /// <summary>
        /// Optional headers are added only when non-null, and timeouts only when positive, so zero
        /// or negative values keep HttpWebRequest's defaults.
        /// </summary>
        private static HttpWebRequest GetHttpRequest(CloudBoxRequest requestInfo)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(requestInfo.URL);
            request.Method = requestInfo.Method;
            request.UserAgent = USER_AGENT;
            if (requestInfo.ContentEncoding != null)
            {
                if (log.IsDebugEnabled)
                {
                    log.Debug("Content encoding is " + requestInfo.ContentEncoding);
                }
                request.Headers.Add(HttpRequestHeader.ContentEncoding, requestInfo.ContentEncoding);
            }
            if (requestInfo.AcceptEncoding != null)
            {
                request.Headers.Add(HttpRequestHeader.AcceptEncoding, requestInfo.AcceptEncoding);
            }
            if (requestInfo.AuthorizationHeader != null)
            {
                request.Headers.Add(HttpRequestHeader.Authorization, requestInfo.AuthorizationHeader);
            }
            // The cookie string is sent verbatim as one Cookie header, with no CookieContainer, so
            // cookies the server sets in responses are not captured by this request.
            if (RuntimeContext.GetContext().Cookies != null)
            {
                request.Headers.Add(HttpRequestHeader.Cookie, RuntimeContext.GetContext().Cookies);
            }
            if (requestInfo.ReadWriteTimeOut > 0)
            {
                request.ReadWriteTimeout = requestInfo.ReadWriteTimeOut;
            }
            if (requestInfo.Timeout > 0)
            {
                request.Timeout = requestInfo.Timeout;
            }
            // The comparison is case-sensitive, so only the exact string POST gets a content type
            // and length. The streaming branch of SendHttpRequest depends on this length.
            if (requestInfo.Method.Equals("POST"))
            {
                request.ContentType = requestInfo.ContentType;
                request.ContentLength = requestInfo.ContentLength;
            }
            return request;
        }

        /// <summary>
        /// Disposing the reader also closes the underlying stream, so a response body can be read
        /// only once. The reader uses UTF-8 unless a byte-order mark says otherwise.
        /// </summary>
        private static string RetrieveAsString(Stream stream)
        {
            using (StreamReader reader = new StreamReader(stream))
            {
                return reader.ReadToEnd();
            }
        }

        public static string RetrieveAsString(HttpWebResponse response)
        {
            return RetrieveAsString(response.GetResponseStream());
        }

        /// <summary>
        /// Checks the content type before touching the body, so a non-JSON response throws
        /// ConnectionException without being read. A body that fails to parse becomes a
        /// ServerException carrying the raw text.
        /// </summary>
        public static T RetrieveJsonObjectFromResponse<T>(HttpWebResponse response)
        {
            CheckContentTypeIsJson(response);
            T objectInstance;
            string responseString = RetrieveAsString(response.GetResponseStream());
            if (log.IsDebugEnabled)
            {
                log.Debug("Receive json: " + responseString);
            }
            try
            {
                objectInstance = JsonUtils.DeserializeObject<T>(responseString);
            }
            catch (Exception exception)
            {
                throw new ServerException("Can not parse server's response string: " + responseString, exception);
            }
            return objectInstance;
        }

        /// <summary>
        /// Any exception while writing or awaiting the response goes through
        /// ThrowConnectionException. That includes the WebException GetResponse raises for error
        /// status codes, so a server error also posts NetError and marks the client disconnected
        /// when the exception has a message.
        /// </summary>
        public static HttpWebResponse SendHttpRequest(CloudBoxRequest requestInfo)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("Send cloudbox request: " + requestInfo);
            }
            HttpWebRequest request = GetHttpRequest(requestInfo);
            HttpWebResponse response = null;
            try
            {
                if (requestInfo.Method.Equals("POST"))
                {
                    if (requestInfo.Entity != null)
                    {
                        // With an in-memory entity, the response is fetched right after the write
                        // and returned, skipping the streaming branch below.
                        using (Stream writer = request.GetRequestStream())
                        {
                            writer.Write(requestInfo.Entity, 0, requestInfo.Entity.Length);
                            return (HttpWebResponse)request.GetResponse();
                        }
                    }
                    // Turning off buffering sends the stream without holding it in memory, which
                    // needs ContentLength set first. GetHttpRequest took that length from
                    // requestInfo, and exactly that many bytes are copied from OpenedStream.
                    request.AllowWriteStreamBuffering = false;
                    long contentLength = requestInfo.ContentLength;
                    using (Stream writer = request.GetRequestStream())
                    {
                        IOUtils.StreamCopy(requestInfo.OpenedStream, writer, contentLength);
                    }
                }
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (System.Exception e)
            {
                ThrowConnectionException(e);
            }
            // Only a successful call reaches here with a response. ThrowConnectionException always
            // throws, but the compiler cannot see that, so the variable and this return are still
            // needed.
            return response;
        }

        /// <summary>
        /// Logs the cause at info level, then always throws; it never returns to the caller.
        /// </summary>
        public static void ThrowConnectionException(System.Exception e)
        {
            if (log.IsInfoEnabled)
            {
                log.Info("HTTP Connection exception", e);
            }
            throw new ConnectionException(e);
        }


        #region Http Client

        /// <summary>
        /// 以multipart/form-data方式上传文件中从blockStart到blockEnd的数据块，
        /// data中的参数作为表单字段一并提交，其中fName作为上传文件名
        /// </summary>
        /// <param name="url">提交url</param>
        /// <param name="fileStream">要上传的文件流</param>
        /// <param name="data">表单参数</param>
        /// <param name="blockStart">数据块起始位置</param>
        /// <param name="blockEnd">数据块结束位置</param>
        /// <returns></returns>
        public static HttpWebResponse HttpUploadFile(string url, FileStream fileStream,
            Dictionary<string, string> data, long blockStart, long blockEnd)
        {
            if (log.IsDebugEnabled)
            {
                log.Debug("HttpUploadFile request: " + data);
            }
            //分界线  
            string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
            // The opening separator begins with CRLF, so the body starts with an empty preamble
            // line before the first part. The closing separator adds the trailing hyphens that end
            // the multipart body. The boundary is the current tick count in hex.
            byte[] beginFileFormFieldBoundarySeparator = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
            byte[] endBodyBoundarySeparator = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            request.ContentType = "multipart/form-data; boundary=" + boundary;
            request.Method = "POST";
            request.KeepAlive = true;
            request.Credentials = System.Net.CredentialCache.DefaultCredentials;
            if (RuntimeContext.GetContext().Cookies != null)
            {
                request.Headers.Add(HttpRequestHeader.Cookie, RuntimeContext.GetContext().Cookies);
            }
            Stream requestStream = null;
            try
            {
                    // No ContentLength is set, so with HttpWebRequest's default write buffering
                    // the whole block stays in memory until the stream is closed.
                    requestStream = request.GetRequestStream();
                   // write parameter
                    string formDataHeaderTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
                    string fileName = "";
                    if (data != null)
                    {
                        foreach (string key in data.Keys)
                        {
                            // The fName value becomes the file part's filename and is still
                            // written as an ordinary field too; without fName the filename is
                            // empty.
                            if ("fName".Equals(key))
                            {
                                fileName = data[key];
                            }
                            requestStream.Write(beginFileFormFieldBoundarySeparator, 0, beginFileFormFieldBoundarySeparator.Length);
                            string formitem = string.Format(formDataHeaderTemplate, key, data[key]);
                            // Field text is encoded as UTF-8, so non-ASCII names and values pass
                            // through, while the separators are ASCII.
                            byte[] formitembytes = StringUtils.StringToUTF8Bytes(formitem);
                            requestStream.Write(formitembytes, 0, formitembytes.Length);
                        }
                    }
                    //文件参数
                    string headerTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\n" +
                        "Content-Type: application/octet-stream\r\n\r\n";
                    // 缓冲区大小4k
                    byte[] buffer = new byte[4096];
                    int bytes = 0;
                    requestStream.Write(beginFileFormFieldBoundarySeparator, 0, beginFileFormFieldBoundarySeparator.Length);
                    // The file part always uses the field name Filedata and comes after every form
                    // field.
                    string header = string.Format(headerTemplate, "Filedata", fileName);
                    byte[] headerbytes = StringUtils.StringToUTF8Bytes(header);
                    requestStream.Write(headerbytes, 0, headerbytes.Length);
                    // Reading starts at blockStart, and blockEnd is exclusive: 0 and 4194304 send
                    // 4194304 bytes in 1024 reads of 4096.
                    fileStream.Position = blockStart;

                    long sum = 0;
                    // Each read asks for no more than the bytes remaining, so the last read ends
                    // exactly at blockEnd. A zero-byte read at end of file stops early and sends a
                    // shorter block.
                    while (sum < blockEnd - blockStart && (bytes = fileStream.Read(buffer, 0, (int)Math.Min(buffer.Length, blockEnd - blockStart - sum))) != 0)
                    {
                        requestStream.Write(buffer, 0, bytes);
                        sum += bytes;
                    }
                    requestStream.Write(endBodyBoundarySeparator, 0, endBodyBoundarySeparator.Length);
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                // Closing the request stream completes the body, and it must happen before
                // GetResponse below.
                if (requestStream != null)
                    requestStream.Close();
            }
            // Exceptions on this path propagate as thrown, without the ConnectionException
            // wrapping that SendHttpRequest applies, and no timeout is set here.
            HttpWebResponse response = (HttpWebResponse)request.GetResponse();
            return response;
        }

        #endregion
    }
}
