/*
 * Static helpers for time and size formatting, MD5 hashing of buffers, strings and files, file
 * probes (open, hidden, limited, editable), conversion of Newtonsoft JSON objects into the
 * program's model types, mapping of extensions and workspaces to image-list indices, six-character
 * permission strings, rounded-rectangle drawing, network checks, RSA encryption and INI file
 * access. The Parse methods rely on the ObjTo converters, which turn missing or malformed JSON
 * values into empty strings, 0 or false instead of throwing. The icon methods return positions
 * that only line up with lists filled by AddImageList or AddSmallImageList. Shared static state
 * includes the cached machine id, the lazily filled extension sets and a running id counter, none
 * of them guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Reflection;
using CCWin.Win32;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Management;
using System.Net.NetworkInformation;
using log4net;
using Newtonsoft.Json.Linq;
using CloudBox.Helpers;
using System.Runtime.InteropServices;
using CloudBox.Context;
using CloudBox.GUI.Controls.ExtendedControls.MessageBox;
using CloudBox.GUI.Controls;
using CloudBox.Constants;
using System.Text.RegularExpressions;
using CloudBox.GUI;
using CloudBox.Disk;
using CloudBox.Disk.Object;
using CCWin;
using CloudBox.Properties;
using System.Web;

namespace CloudBox.Utils
{
    /// <summary>
    /// Every member except the SyncObjMainKey property is static, so callers use the class name
    /// directly; the static fields are shared by the whole process.
    /// </summary>
    class CommonUtils
    {
        /// <summary>
        /// RSA public key in the XML form that RSACryptoServiceProvider.FromXmlString reads; it
        /// holds only a Modulus and an Exponent element, so RSAEncrypt can encrypt with it but
        /// nothing here can decrypt.
        /// </summary>
        private const String RSAKEY = "<RSAKeyValue><Modulus>21rnk3w7SF39q4Dm2wGdLeJsp+ALBEYRsV3/k5DKaiefdbjl2Z7MUx1VHyNgSjvMQqDH2p+fjtZhcygV/4z/U4LXidjWI+v90rtyAn1gaxxedpH/ERTm3zHh85CaYTOwMCOMMtPousFnjP4+sBvCl9fMvKy5SNOFs0lSKGAMjLs=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue>";

        /// <summary>
        /// 硬盘标识
        /// </summary>
        private static String machineId;
        /// <summary>
        /// Declared with ref so the native function can write back into the flags argument;
        /// IsLanAlive passes a static field here.
        /// </summary>
        [DllImport("sensapi.dll")] extern static bool IsNetworkAlive(ref int flags);
        /// <summary>
        /// Shell notification entry point used by RefreshFold; both item arguments are raw pointers
        /// whose meaning is set by the flags value.
        /// </summary>
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        public static extern void SHChangeNotify(
          Int32 eventID,
          UInt32 flags,
          IntPtr item1,
          IntPtr item2);

        /// <summary>
        /// Set of lower-case, dot-prefixed extensions such as ".docx" that IsEditableFile accepts;
        /// only the keys matter, every value is null. It starts empty and EditableFilesList fills
        /// it on first use.
        /// </summary>
        private static readonly Dictionary<string, object> entries = new Dictionary<string, object>();
        /// <summary>
        /// Set of extensions for IsLockFile, filled in the same EditableFilesList call as entries;
        /// every key in it is also a key in entries.
        /// </summary>
        private static readonly Dictionary<string, object> lockEntries = new Dictionary<string, object>();

        /// <summary>
        /// 获得当前Unix格式的时间戳
        /// </summary>
        /// <returns></returns>
        public static long ConvertDateTimeToLong(DateTime dt)
        {
            // The epoch built here has Unspecified kind, which ToLocalTime treats as UTC, so
            // dt1970 is the Unix epoch expressed in local time; dt must therefore also be a local
            // time for the difference to be meaningful.
            DateTime dt1970 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            TimeSpan toNow = dt.Subtract(dt1970);
            long t = toNow.Ticks;
            // Dropping the last four decimal digits of the tick count is an integer division by
            // 10,000, turning 100-nanosecond ticks into whole milliseconds. Example: 1.5 s after
            // the epoch is 15,000,000 ticks, the string "15000000" loses "0000" and 1500 is
            // returned, the millisecond scale ConvertLongToDateTime takes.
            t = Int64.Parse(t.ToString().Substring(0, t.ToString().Length - 4));
            return t;
        }

        // 根据时间戳 返回时间
        public static DateTime ConvertLongToDateTime(long time)
        {
            // time is milliseconds since the Unix epoch in UTC and the result is shifted to local
            // time; for example 1500 gives the epoch plus 1.5 seconds, shown in the machine's time
            // zone.
            DateTime startTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateTime date = startTime.AddMilliseconds(time).ToLocalTime();
            return date;
        }

        /// <summary>
        /// 控件跨线程跳转
        /// </summary>
        /// <param name="control">控件</param>
        /// <param name="del">需要执行的方法</param>
        public static void SyncBeginInvoke(ContainerControl control, MethodInvoker del)
        {
            // Off the UI thread, BeginInvoke queues del on the control's thread and returns at
            // once, so del may run after this method has returned. When the control is null or
            // already on its own thread, del runs synchronously on the caller's thread before
            // returning.
            if (control != null && control.InvokeRequired)
            {
                control.BeginInvoke(del);
            }
            else
            {
                del();
            }
        }

        /// <summary>
        /// 计算Buffer的MD5摘要。
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetMd5Hash(byte[] argInput, int offset, int count)
        {
            // Only count bytes starting at offset are hashed, so a partly filled read buffer can
            // be hashed without copying. The result is 32 lower-case hex characters, two per
            // digest byte through the "x2" format.
            MD5 md5Hasher = MD5.Create();
            byte[] data = md5Hasher.ComputeHash(argInput, offset, count);
            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }

        /// <summary>  
        /// 检查文件是否被占用  
        /// </summary>  
        /// <param name="file"></param>  
        /// <returns></returns>  
        public static Boolean FileIsOpened(string filePath)
        {
            // A missing file cannot be held open by anyone, so false is returned without trying to
            // open it.
            if (File.Exists(filePath) == false)
            {
                return false;
            }
            FileStream stream = null;
            try
            {
                // Asking for FileShare.None fails with an IOException whenever any other handle is
                // open on the file, which is how an open file is detected; only IOException maps
                // to true, while other exceptions such as denied access reach the caller.
                stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.None);
            }
            catch (IOException)
            {
                return true;
            }
            finally
            {
                // The probe handle is closed at once so the check itself does not leave the file
                // locked for the caller.
                if (stream != null)
                {
                    stream.Close();
                    stream.Dispose();
                }
            }
            return false;
        }

        /// <summary>
        /// 计算文件的MD5值 
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <returns></returns>
        public static String GetMD5HashFromFile(string filPath)
        {
            FileStream file = null;
            try
            {
                String bakFile = "";
                // An open file is hashed through a copy placed beside it as its name plus ".tmp",
                // because opening the original with FileShare.None would fail. A leftover copy of
                // that name is deleted first, since CopyTo does not overwrite an existing file.
                if (FileIsOpened(filPath) == true)
                {
                    FileInfo srcFile = new FileInfo(filPath);
                    bakFile = Path.Combine(Path.GetDirectoryName(filPath), Path.GetFileName(filPath) + ".tmp");
                    if (File.Exists(bakFile))
                    {
                        File.Delete(bakFile);
                    }
                    srcFile.CopyTo(bakFile);
                    try
                    {
                        file = new FileStream(bakFile, FileMode.Open, FileAccess.Read, FileShare.None);
                    }
                    catch (Exception ex1)
                    {
                        // If the copy cannot be opened it is removed and file stays null, so the
                        // ComputeHash call below throws into the outer catch, which logs and
                        // rethrows.
                        File.Delete(bakFile);
                    }
                }
                else
                {
                    // With no other handle open, the original is read directly under an exclusive
                    // share mode, so nothing can write to it while it is hashed.
                    file = new FileStream(filPath, FileMode.Open, FileAccess.Read, FileShare.None);
                }
                MD5 md5 = new MD5CryptoServiceProvider();
                // ComputeHash reads the stream from its current position to the end, which here is
                // the whole file.
                byte[] retVal = md5.ComputeHash(file);
                file.Close();
                // The temporary copy is removed after hashing; a failed delete is ignored so the
                // hash is still returned, and the next call deletes any leftover before copying
                // again.
                if (!string.IsNullOrEmpty(bakFile))
                {
                    try
                    {
                        File.Delete(bakFile);
                    }
                    catch (Exception ex)
                    {
                    }
                }
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < retVal.Length; i++)
                {
                    sb.Append(retVal[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (Exception e)
            {
                // Any failure is written to the console and passed on to the caller; no partial
                // hash is returned.
                System.Console.WriteLine("取文件:" + filPath + "  md5出现异常");
                throw e;
            }
            finally
            {
                // Also runs after the Close above, which is harmless for a FileStream; this is
                // what releases the handle when an exception left the stream open.
                if (file != null)
                {
                    file.Close();
                    file.Dispose();
                }
            }
        }

        /// <summary>
        /// 计算字符串的MD5值 
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static String GetMd5Hash(String argInput)
        {
            MD5 md5 = MD5.Create();

            // Encoding.Default is the system ANSI code page on .NET Framework, so a string with
            // non-ASCII characters can hash differently on machines with different code pages,
            // while ASCII text hashes the same everywhere.
            byte[] data = md5.ComputeHash(Encoding.Default.GetBytes(argInput));
            StringBuilder sBuilder = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                sBuilder.Append(data[i].ToString("x2"));
            }

            return sBuilder.ToString();
        }

        /// <summary>
        /// 从输入流中读取数据到 byte数组中
        /// </summary>
        /// <param name="content"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="inputStream"></param>
        /// <returns></returns>
        public static int ReadContent(byte[] content, int index, int count, Stream inputStream)
        {
            // index is both the starting offset and the running write position, and count is the
            // end position in content, not a byte count. Reading continues until count is reached
            // or the stream returns 0 at its end. Example: index 0 and count 100 with reads of 60
            // and 40 return 100; a stream holding only 70 bytes returns 70, so callers compare the
            // result with count to detect a short read.
            do
            {
                int bytesRead = inputStream.Read(content, index, count - index);
                if (bytesRead == 0)
                {
                    break;
                }
                index += bytesRead;
            } while (index < count);


            return index;
        }

        ///   <summary> 
        ///   获取机器唯一标识 
        ///   </summary> 
        ///   <returns> 
        ///   机器唯一标识码 
        ///   </returns> 
        public static String GetMachineId()
        {
            // The id is cached for the life of the process and rebuilt only while it is null or
            // empty. Every exception is swallowed. A failure before the install date is read
            // (where WMI isn't had, as under Mono) leaves the machine name. A failure after that
            // leaves only the install-date part, and that part is then cached.
            if (machineId == null || machineId.Equals(""))
            {
                try
                {
                    ObjectQuery oQuery = new ObjectQuery("SELECT * FROM Win32_OperatingSystem");
                    //创建一个ManagementObjectSearcher对象 
                    ManagementScope oMs = new ManagementScope();
                    ManagementObjectSearcher oSearcher = new ManagementObjectSearcher(oMs, oQuery);

                    //获取搜索结果 
                    ManagementObjectCollection oReturnCollection = oSearcher.Get();
                    string m_strHostName = "";
                    //遍历搜索结果 
                    foreach (ManagementObject oReturn in oReturnCollection)
                    {
                        m_strHostName = oReturn.GetText(TextFormat.Mof);
                    }
                    // The MOF text of the last instance is searched for its last "InstallDate";
                    // skipping 15 characters passes the 11-letter name and the four characters of
                    // the = sign, its spaces and the opening quote, and the next 14 are the
                    // yyyymmddHHMMSS digits of the CIM datetime value.
                    machineId = m_strHostName.Substring(m_strHostName.LastIndexOf("InstallDate") + 15, 14);
                    {
                        ManagementClass mc = new ManagementClass("Win32_PhysicalMedia");
                        {
                            ManagementObjectCollection moc = mc.GetInstances();
                            foreach (ManagementObject mo in moc)
                            {
                                // Only the first physical media serial is appended because of the
                                // break, so the id is the install-date digits followed by that one
                                // serial.
                                machineId += mo.Properties["SerialNumber"].Value.ToString();
                                break;
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    if (string.IsNullOrEmpty(machineId))
                    {
                        machineId = Environment.MachineName;
                    }
                }
            }

            return machineId;

        }


        #region 传入对象转格式化

        /// <summary>
        /// 将任意类型的对象转换为为Int64类型，如果失败返回为0，成功返回转换后的值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Int64 ObjToInt64(Object obj)
        {
            try
            {
                // The value is converted through its text, so a JToken from a parsed JSON object
                // works as well as a boxed number or string. Null, an empty string, a JSON null
                // (whose text is empty) and text Convert.ToInt64 cannot parse, such as "12.5" or
                // "abc", all give 0, indistinguishable from a real zero.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return Convert.ToInt64(obj.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 将任意类型的对象转换为为Int32类型，如果失败返回为0，成功返回转换后的值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static Int32 ObjToInt32(Object obj)
        {
            try
            {
                // Same rules as ObjToInt64; in addition a value outside the Int32 range, such as
                // "3000000000", overflows inside the try and also gives 0.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return Convert.ToInt32(obj.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 将任意类型的对象转换为为String类型，如果为null返回空字符串，否则返回转换后的值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static String ObjToString(Object obj)
        {
            // Null becomes the empty string; any other value, including a nested JObject or
            // JArray, is returned as its ToString text.
            if (obj != null)
            {
                return obj.ToString();
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// 将任意类型的对象转换为为bool类型，如果失败返回为false，成功返回转换后的值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool ObjToBool(Object obj)
        {
            try
            {
                // Convert.ToBoolean accepts only "True" or "False" in any letter case, with
                // surrounding spaces allowed; "1", "yes" and empty input all return false.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return Convert.ToBoolean(obj.ToString());
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// 将任意类型的对象转换为为double类型，如果失败返回为0，成功返回转换后的值
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static double ObjToDouble(Object obj)
        {
            try
            {
                // Parsing uses the current culture's number format, so how a text like "1.5" is
                // read depends on the machine's decimal separator; missing, empty or unparsable
                // values give 0.
                if (obj != null && !string.IsNullOrEmpty(obj.ToString()))
                {
                    return Convert.ToDouble(obj.ToString());
                }
                else
                {
                    return 0;
                }
            }
            catch (System.Exception)
            {
                return 0;
            }
        }
        #endregion 传入对象转格式化

        public static long StringToLong(String str)
        {
            // Unlike ObjToInt64 there is no catch: null or empty text gives 0, but non-numeric
            // text throws FormatException and out-of-range text throws OverflowException to the
            // caller.
            if (!string.IsNullOrEmpty(str))
            {
                return Convert.ToInt64(str);
            }
            return 0;
        }

      
        /// <summary>
        /// 重命名文件，如果已经存在，那么新名称尾部附上 - 副本 (1)
        /// </summary>
        /// <param name="oldPath"></param>
        /// <param name="newPath"></param>
        /// <param name="count"></param>
        public static String reNameMoveTo(FileInfo saveFile, String savePath, String newPath, int? count)
        {
            // On the first call newPath is normally empty and the plain target savePath is tried;
            // each recursive call passes the next candidate name in newPath while savePath stays
            // the original target.
            if (String.IsNullOrEmpty(newPath))
            {
                newPath = savePath;
            }
            FileInfo fi = new FileInfo(newPath);
            if (fi.Exists) // 存在文件， 重命名
            {
                // The first clash adds only " - 副本"; later clashes add a number taken from count.
                // Trace for an existing "a.txt": count null gives "a - 副本.txt" and count becomes
                // 2; if that exists too, "a - 副本 (2).txt" is tried with count 3, then "(3)", and
                // so on until a free name is found.
                String nameExt = " - 副本";
                if (count == null)
                    count = 1;
                else
                    nameExt += " (" + count + ")";

                // The suffix goes before the last dot of the whole path so the extension is kept;
                // a path with no dot gets the suffix at the end.
                if (savePath.LastIndexOf('.') != -1)
                {
                    String newSavePath = savePath.Substring(0, savePath.LastIndexOf("."));
                    newSavePath += nameExt;
                    newPath = newSavePath + savePath.Substring(savePath.LastIndexOf("."));
                }
                else
                    newPath = savePath + nameExt;
                count = count ?? default(int);
                count++;
                return reNameMoveTo(saveFile, savePath, newPath, count);
            }
            else
            {
                // The move happens only once a name that did not exist at the check has been
                // found. The return value tells the caller whether the name changed: empty when
                // the file went to savePath as asked, otherwise the renamed path.
                saveFile.MoveTo(newPath);
                if (newPath.Equals(savePath))
                    return String.Empty;
                else
                    return newPath;
            }
        }


        public static TeamInfo ParseTeamInfoObject(Object jobj)
        {
            try
            {
                // Each Parse method follows this pattern: the argument is cast to JObject, each
                // field is read by key through the ObjTo helpers, and a missing or unconvertible
                // key yields an empty string, 0 or false instead of failing. A null argument or
                // one that is not a JObject throws inside the try, and the caller gets null
                // instead of an object.
                JObject jsonObjData = (JObject)jobj;
                return new TeamInfo
                {
                    createDate = ObjToString(jsonObjData["createDate"]),
                    createType = ObjToInt32(jsonObjData["createType"]),
                    departId = ObjToString(jsonObjData["departId"]),
                    departName = ObjToString(jsonObjData["departName"]),
                    fileId = ObjToString(jsonObjData["fileId"]),
                    id = ObjToString(jsonObjData["id"]),
                    libName = ObjToString(jsonObjData["libName"]),
                    libStatus = ObjToInt32(jsonObjData["libStatus"]),
                    managerId = ObjToString(jsonObjData["managerId"]),
                    managerName = ObjToString(jsonObjData["managerName"]),
                    orgId = ObjToString(jsonObjData["orgId"]),
                    permission = ObjToString(jsonObjData["permission"]),
                    residueSpace = ObjToString(jsonObjData["residueSpace"]),
                    totalSpace = ObjToString(jsonObjData["totalSpace"]),
                    usedSpace = ObjToString(jsonObjData["usedSpace"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static CommonFileInfo ParseCommonFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // The numeric times fctime and fmtime and the size go through ObjToInt64, while
                // ctime and mtime are kept as text; managerId is filled from the JSON key
                // "mangerId".
                return new CommonFileInfo
                {
                    collectionType = ObjToInt32(jsonObjData["collectionType"]),
                    ctime = ObjToString(jsonObjData["ctime"]),
                    fctime = ObjToInt64(jsonObjData["fctime"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileName = ObjToString(jsonObjData["fileName"]),
                    filePath = ObjToString(jsonObjData["filePath"]),
                    fileType = ObjToInt32(jsonObjData["fileType"]),
                    fmtime = ObjToInt64(jsonObjData["fmtime"]),
                    hash = ObjToString(jsonObjData["hash"]),
                    id = ObjToString(jsonObjData["id"]),
                    labelId = ObjToString(jsonObjData["labelId"]),
                    labelName = ObjToString(jsonObjData["labelName"]),
                    lockName = ObjToString(jsonObjData["lockName"]),
                    lockType = ObjToInt32(jsonObjData["lockType"]),
                    managerName = ObjToString(jsonObjData["managerName"]),
                    managerId = ObjToString(jsonObjData["mangerId"]),
                    mtime = ObjToString(jsonObjData["mtime"]),
                    operateUserName = ObjToString(jsonObjData["operateUserName"]),
                    ownerId = ObjToString(jsonObjData["ownerId"]),
                    parentId = ObjToString(jsonObjData["parentId"]),
                    parentIds = ObjToString(jsonObjData["parentIds"]),
                    permission = ObjToString(jsonObjData["permission"]),
                    selfOpt = ObjToBool(jsonObjData["selfOpt"]),
                    shareType = ObjToInt32(jsonObjData["shareType"]),
                    size = ObjToInt64(jsonObjData["size"]),
                    syncType = ObjToString(jsonObjData["syncType"]),
                    ownerType = ObjToInt32(jsonObjData["ownerType"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static SyncFoldInfo ParseSyncFoldInfo(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // Several properties take their value from a differently named key: OwnerType from
                // "syncType" and ParentIds from "cloudFoldPath"; a change on either side has to
                // keep this mapping.
                return new SyncFoldInfo
                {
                    Id = ObjToString(jsonObjData["id"]),
                    UserId = ObjToString(jsonObjData["userId"]),
                    OwnerType = ObjToInt32(jsonObjData["syncType"]),
                    ParentIds = ObjToString(jsonObjData["cloudFoldPath"]),
                    LocalFoldPath = ObjToString(jsonObjData["localFoldPath"]),
                    CloudFoldId = ObjToString(jsonObjData["cloudFoldId"]),
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static CollectionFileInfo ParseCollectionFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // Unlike ParseCommonFileInfoObject, the size here comes from the "fileSize" key as
                // a 64-bit number.
                return new CollectionFileInfo
                {
                    collectionType = ObjToInt32(jsonObjData["collectionType"]),
                    ctime = ObjToString(jsonObjData["ctime"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]),
                    fileName = ObjToString(jsonObjData["fileName"]),
                    fileType = ObjToInt32(jsonObjData["fileType"]),
                    fileSize = ObjToInt64(jsonObjData["fileSize"]),
                    icoType = ObjToInt32(jsonObjData["icoType"]),
                    id = ObjToString(jsonObjData["id"]),
                    ownerType = ObjToInt32(jsonObjData["ownerType"]),
                    parentIds = ObjToString(jsonObjData["parentIds"]),
                    path = ObjToString(jsonObjData["path"]),
                    userId = ObjToString(jsonObjData["userId"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static MyShareFileInfo ParseMyShareFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // size is kept as text here; passed to CalculateFileSize, the empty string that a
                // missing key produces is shown as "0B".
                return new MyShareFileInfo
                {
                    collectionType = ObjToInt32(jsonObjData["collectionType"]),
                    creator = ObjToString(jsonObjData["creator"]),
                    ctime = ObjToString(jsonObjData["ctime"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]),
                    fileName = ObjToString(jsonObjData["fileName"]),
                    fileType = ObjToInt32(jsonObjData["fileType"]),
                    size = ObjToString(jsonObjData["size"]),
                    status = ObjToInt32(jsonObjData["status"]),
                    id = ObjToString(jsonObjData["id"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static ShareLinkFileInfo ParseShareLinkFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // The nested outerLinkFiles and outLinkInfo values are stored as their JSON text,
                // since ObjToString calls ToString on whatever token the key holds.
                return new ShareLinkFileInfo
                {
                    creator = ObjToString(jsonObjData["creator"]),
                    ctime = ObjToString(jsonObjData["ctime"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]),
                    fileName = ObjToString(jsonObjData["fileName"]),
                    fileType = ObjToInt32(jsonObjData["fileType"]),
                    fileSize = ObjToString(jsonObjData["fileSize"]),
                    id = ObjToString(jsonObjData["id"]),
                    outerLinkFiles = ObjToString(jsonObjData["outerLinkFiles"]),
                    outLinkInfo = ObjToString(jsonObjData["outLinkInfo"]),
                    readDate = ObjToString(jsonObjData["readDate"]),
                    readPassWd = ObjToString(jsonObjData["readPassWd"]),
                    status = ObjToInt32(jsonObjData["status"]),
                    url = ObjToString(jsonObjData["url"]),
                    useName = ObjToString(jsonObjData["useName"]),
                    visitCount = ObjToInt32(jsonObjData["visitCount"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static RecycleFileInfo ParseRecycleFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // fileType and restoreOwnerType are the only numeric fields; sizes and times stay
                // as strings.
                return new RecycleFileInfo(){
                    delOperatorId = ObjToString(jsonObjData["delOperatorId"]),
                    delOperatorName = ObjToString(jsonObjData["delOperatorName"]),
                    deleteTime = ObjToString(jsonObjData["deleteTime"]), 
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]), 
                    fileName = ObjToString(jsonObjData["fileName"]), 
                    fileType = ObjToInt32(jsonObjData["fileType"]), 
                    id = ObjToString(jsonObjData["id"]), 
                    mainId = ObjToString(jsonObjData["mainId"]), 
                    path = ObjToString(jsonObjData["path"]), 
                    restoreOwnerType = ObjToInt32(jsonObjData["restoreOwnerType"]), 
                    restoreParentId = ObjToString(jsonObjData["restoreParentId"]), 
                    restorePath = ObjToString(jsonObjData["restorePath"]), 
                    size = ObjToString(jsonObjData["size"]) 
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static DynamicObjectInfo ParseDynamicInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // Both fileType and type are read as Int32, so a non-numeric value such as "x" in
                // either becomes 0.
                return new DynamicObjectInfo(){
                    cTime = ObjToString(jsonObjData["cTime"]),
                    content = ObjToString(jsonObjData["content"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]), 
                    fileName = ObjToString(jsonObjData["fileName"]), 
                    fileType = ObjToInt32(jsonObjData["fileType"]), 
                    id = ObjToString(jsonObjData["id"]), 
                    oldName = ObjToString(jsonObjData["oldName"]), 
                    ownerType = ObjToInt32(jsonObjData["ownerType"]), 
                    parentIds = ObjToString(jsonObjData["parentIds"]), 
                    path = ObjToString(jsonObjData["path"]), 
                    sendId = ObjToString(jsonObjData["sendId"]), 
                    sendName = ObjToString(jsonObjData["sendName"]), 
                    type = ObjToInt32(jsonObjData["type"])
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static PermissionObjectInfo ParsePermissionInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;
                // type is numeric while permission stays the six-character flag string that the
                // Is...Permission helpers read.
                return new PermissionObjectInfo
                {
                    departmentName = ObjToString(jsonObjData["departmentName"]), 
                    fileId = ObjToString(jsonObjData["fileId"]), 
                    id = ObjToString(jsonObjData["id"]), 
                    name = ObjToString(jsonObjData["name"]), 
                    permission = ObjToString(jsonObjData["permission"]), 
                    targetId = ObjToString(jsonObjData["targetId"]), 
                    type = ObjToInt32(jsonObjData["type"]) 
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static SearchInfo ParseSearchFileInfoObject(Object jobj)
        {
            try
            {
                JObject jsonObjData = (JObject)jobj;

                // Every field is kept as text here, including fileType, fileSize and ownerType, so
                // users of SearchInfo convert them as needed.
                return new SearchInfo()
                {
                    cTime = ObjToString(jsonObjData["cTime"]),
                    fileExt = ObjToString(jsonObjData["fileExt"]),
                    fileId = ObjToString(jsonObjData["fileId"]),
                    fileName = ObjToString(jsonObjData["fileName"]),
                    fileSize = ObjToString(jsonObjData["fileSize"]),
                    fileType = ObjToString(jsonObjData["fileType"]),
                    hash = ObjToString(jsonObjData["hash"]),
                    labelName = ObjToString(jsonObjData["labelName"]),
                    operateUserName = ObjToString(jsonObjData["operateUserName"]),
                    ownerId = ObjToString(jsonObjData["ownerId"]),
                    ownerType = ObjToString(jsonObjData["ownerType"]),
                    parentIds = ObjToString(jsonObjData["parentIds"]),
                    parentPath = ObjToString(jsonObjData["parentPath"]),
                    permission = ObjToString(jsonObjData["permission"]),
                    versionFileId = ObjToString(jsonObjData["versionFileId"])
                };

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// 根据文件扩展名获得文件图标编号
        /// </summary>
        /// <param name="fileExt">文件扩展名</param>
        /// <returns></returns>
        public static int GetFileIconId(String fileExt)
        {
            // Returns an index into the image lists that AddImageList and AddSmallImageList build:
            // positions 0 to 4 are folder icons, so file icons start at 5. Each offset below
            // points at the matching entry in that order, for example 5 word, 8 pdf, 14 unknow and
            // 30 xmind.
            int fileImageStartIndex = 5;
            // fileExt is compared without a leading dot and case-sensitively, so only the exact
            // spellings listed match: "docx" and "DOCX" give 5, but ".docx" or "Docx" fall through
            // to the default 14. A null fileExt throws NullReferenceException.
            if (fileExt.Equals("doc") || fileExt.Equals("docx") || fileExt.Equals("wps")
                || fileExt.Equals("DOC") || fileExt.Equals("DOCX") || fileExt.Equals("WPS"))
            {
                return fileImageStartIndex;
            }
            else if (fileExt.Equals("xls") || fileExt.Equals("xlsx") || fileExt.Equals("et")
                || fileExt.Equals("XLS") || fileExt.Equals("XLSX") || fileExt.Equals("ET"))
            {
                return fileImageStartIndex + 1;
            }
            else if (fileExt.Equals("ppt") || fileExt.Equals("pptx") || fileExt.Equals("dps")
                || fileExt.Equals("PPT") || fileExt.Equals("PPTX") || fileExt.Equals("DPS"))
            {
                return fileImageStartIndex + 2;
            }
            else if (fileExt.Equals("pdf") || fileExt.Equals("PDF"))
            {
                return fileImageStartIndex + 3;
            }
            else if (fileExt.Equals("txt") || fileExt.Equals("TXT") || fileExt.Equals("ini")
                || fileExt.Equals("log") || fileExt.Equals("json") || fileExt.Equals("sql"))
            {
                // Only txt has an upper-case spelling in this group, so "INI", "LOG", "JSON" and
                // "SQL" reach the default icon.
                return fileImageStartIndex + 4;
            }
            else if (fileExt.Equals("rar")
                || fileExt.Equals("zip") || fileExt.Equals("RAR")
                || fileExt.Equals("ZIP") || fileExt.Equals("arj")
                    || fileExt.Equals("ARJ") || fileExt.Equals("gz")
                || fileExt.Equals("GZ") || fileExt.Equals("z")
                    || fileExt.Equals("Z"))
            {
                return fileImageStartIndex + 5;
            }
            else if (fileExt.Equals("png") || fileExt.Equals("jpg")
                || fileExt.Equals("pcx") || fileExt.Equals("jpeg")
                    || fileExt.Equals("bmp") || fileExt.Equals("gif")
                        || fileExt.Equals("PNG") || fileExt.Equals("JPG")
                            || fileExt.Equals("PCX") || fileExt.Equals("JPEG")
                            || fileExt.Equals("BMP") || fileExt.Equals("GIF")
                            || fileExt.Equals("pic") || fileExt.Equals("PIC")
                            || fileExt.Equals("tif") || fileExt.Equals("TIF"))
            {
                return fileImageStartIndex + 6;
            }
            else if (fileExt.Equals("mp3") || fileExt.Equals("WMA")
                || fileExt.Equals("MP3") || fileExt.Equals("WAVE")
                || fileExt.Equals("AMR") || fileExt.Equals("wave")
                    || fileExt.Equals("amr") || fileExt.Equals("wma")
                    || fileExt.Equals("wav") || fileExt.Equals("WAV")
                            || fileExt.Equals("aif") || fileExt.Equals("AIF")
                            || fileExt.Equals("au") || fileExt.Equals("AU")
                            || fileExt.Equals("ram") || fileExt.Equals("RAM")
                            || fileExt.Equals("mmf") || fileExt.Equals("MMF")
                            || fileExt.Equals("aac") || fileExt.Equals("AAC")
                            || fileExt.Equals("flac") || fileExt.Equals("FLAC"))
            {
                return fileImageStartIndex + 7;
            }
            else if (fileExt.Equals("MPEG") || fileExt.Equals("mpeg")
                || fileExt.Equals("AVI") || fileExt.Equals("avi")
                || fileExt.Equals("MOV") || fileExt.Equals("mov")
                    || fileExt.Equals("WMV") || fileExt.Equals("wmv")
                    || fileExt.Equals("3GP") || fileExt.Equals("3gp")
                            || fileExt.Equals("MKV") || fileExt.Equals("mkv")
                            || fileExt.Equals("FLV") || fileExt.Equals("flv")
                            || fileExt.Equals("F4V") || fileExt.Equals("f4v")
                            || fileExt.Equals("RMVB") || fileExt.Equals("rmvb")
                            || fileExt.Equals("MP4") || fileExt.Equals("mp4")
                            || fileExt.Equals("rm") || fileExt.Equals("RM")
                            || fileExt.Equals("qt") || fileExt.Equals("QT")
                            || fileExt.Equals("asf") || fileExt.Equals("ASF")
                            || fileExt.Equals("mpg") || fileExt.Equals("MPG")
                            || fileExt.Equals("dat") || fileExt.Equals("DAT"))
            {
                return fileImageStartIndex + 8;
            }
            else if (fileExt.Equals("aep") || fileExt.Equals("aepx")
                || fileExt.Equals("AEP") || fileExt.Equals("AEPX"))
            {
                // Offset 11 lands on index 16, the ae entry of the lists; the offsets below keep
                // following the list order in the same way.
                return fileImageStartIndex + 11;
            }
            else if (fileExt.Equals("ai") || fileExt.Equals("AI"))
            {
                return fileImageStartIndex + 12;
            }
            else if (fileExt.Equals("dwg") || fileExt.Equals("dws") || fileExt.Equals("dxf")
                || fileExt.Equals("DWG") || fileExt.Equals("DWS") || fileExt.Equals("DXF"))
            {
                return fileImageStartIndex + 13;
            }
            else if (fileExt.Equals("cdr") || fileExt.Equals("CDR"))
            {
                return fileImageStartIndex + 14;
            }
            else if (fileExt.Equals("dwt") || fileExt.Equals("DWT"))
            {
                return fileImageStartIndex + 15;
            }
            else if (fileExt.Equals("swf") || fileExt.Equals("SWF"))
            {
                return fileImageStartIndex + 17;
            }
            else if (fileExt.Equals("htm") || fileExt.Equals("html")
                || fileExt.Equals("HTM") || fileExt.Equals("HTML"))
            {
                return fileImageStartIndex + 18;
            }
            else if (fileExt.Equals("indd") || fileExt.Equals("INDD"))
            {
                return fileImageStartIndex + 20;
            }
            else if (fileExt.Equals("pst") || fileExt.Equals("PST"))
            {
                return fileImageStartIndex + 21;
            }
            else if (fileExt.Equals("psd") || fileExt.Equals("PSD"))
            {
                return fileImageStartIndex + 23;
            }
            else if (fileExt.Equals("xmind") || fileExt.Equals("XMIND"))
            {
                return fileImageStartIndex + 25;
            }
            else
            {
                // Every extension not listed above, including an empty string, gets index 14, the
                // unknow image.
                return fileImageStartIndex + 9;
            }
        }

        /// <summary>
        /// 获得文件夹图标编号
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static int GetFolderIconId(CommonFileInfo file, WorkSpaceEnum ws)
        {
            // Index values are the first five entries of the image lists: 0 foldBig, 1
            // foldCompany, 2 foldShare, 3 foldSync, 4 foldSyncAndShare. Workspaces other than
            // COMPANY_SUBSPACE and PERSON_FILE get 0.
            int folderImageStartIndex = 0;
            if (ws == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                folderImageStartIndex = 1;
            }
            if (ws == WorkSpaceEnum.PERSON_FILE )
            {
                // In the personal space, shareType 1 and syncType pick one of four icons; a null,
                // empty or "0" syncType counts as not synced. Example: shareType 1 with syncType
                // "1" gives 4, shareType 0 with syncType "1" gives 3, shareType 0 with "0" gives
                // 0.
                if (file.shareType == 1)
                {
                    if ( string.IsNullOrEmpty(file.syncType) || file.syncType.Equals("0"))
                    {
                        folderImageStartIndex = 2;
                    }
                    else
                    {
                        folderImageStartIndex = 4;
                    }

                }
                else
                {
                    if ( string.IsNullOrEmpty(file.syncType) || file.syncType.Equals("0"))
                    {
                        folderImageStartIndex = 0;
                    }
                    else
                    {
                        folderImageStartIndex = 3;
                    }
                }
            }
            return folderImageStartIndex;
        }

        /// <summary>
        /// 获得文件夹图标编号
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        public static int GetFolderIconId(SearchInfo file, WorkSpaceEnum ws)
        {
            // Search results are judged by workspace alone here, with no share or sync fields
            // read: 1 for company subspaces, 2 for both share views and 0 otherwise.
            int folderImageStartIndex = 0;
            if (ws == WorkSpaceEnum.COMPANY_SUBSPACE)
            {
                folderImageStartIndex = 1;
            }
            else if (ws == WorkSpaceEnum.PERSON_FILE)
            {
                folderImageStartIndex = 0;
            }
            else if (ws == WorkSpaceEnum.OTHER_SHARE || ws == WorkSpaceEnum.MY_SHARE)
            {
                folderImageStartIndex = 2;
            }
            return folderImageStartIndex;
        }

        /// <summary>
        /// 格式化文件大小
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String CalculateFileSize(String str)
        {
            float len;
            // The string must hold a whole number of bytes; StringToLong throws on non-numeric
            // text and turns null or empty into 0, which is shown as "0B".
            long length = StringToLong(str);
            if (length == 0)
                return "0B";
            // Each unit is the previous one times 1024. Example: "1536" is at least 1024 and below
            // 1,048,576, so it shows 1536 / 1024 = "1.5KB"; "500" shows "500.0B".
            if (length < 1024)
                return length.ToString("0.0") + "B";
            else if (length < 1024 * 1024)
            {
                len = length / 1024f;
                return len.ToString("0.0") + "KB";
            }
            else if (length < 1024 * 1024 * 1024)
            {
                len = length / (1024f * 1024f);
                return len.ToString("0.0") + "MB";
            }
            else if (length < 1024L * 1024L * 1024L * 1024L)
            {
                // The terabyte bound is built from long literals because 1024 to the fourth power
                // exceeds Int32, while the gigabyte bound above still fits in an int. Values use
                // one decimal place up to GB and two for TB.
                len = length / (1024f * 1024f * 1024f);
                return len.ToString("0.0") + "GB";
            }
            else
            {
                len = length / (1024f * 1024f * 1024f * 1024f);
                return len.ToString("0.00") + "TB";
            }
        }


        /// <summary>
        /// 获得workpsace根目录名称
        /// </summary>
        /// <returns></returns>
        public static String GetRootFileName()
        {
            String rootFileName = "个人文件";
            // The label depends only on the process-wide current workspace in RuntimeContext, not
            // on any argument; sub-views share their parent view's label, and any workspace not
            // listed keeps the personal-files label set above.
            WorkSpaceEnum ws = RuntimeContext.GetContext().currentWorkSpace;
            switch (ws)
            {
                case WorkSpaceEnum.PERSON_FILE:
                    rootFileName = "个人文件";
                    break;
                case WorkSpaceEnum.COMPANY:
                case WorkSpaceEnum.COMPANY_SUBSPACE:
                    rootFileName = "团队空间";
                    break;
                case WorkSpaceEnum.OTHER_SHARE:
                case WorkSpaceEnum.OTHERSHARE_SUB:
                    rootFileName = "我收到的";
                    break;
                case WorkSpaceEnum.LASTERVISIT:
                    rootFileName = "最近访问";
                    break;
                case WorkSpaceEnum.COLLECTION:
                    rootFileName = "我的收藏";
                    break;
                case WorkSpaceEnum.MY_SHARE:
                case WorkSpaceEnum.MYSHARE_SUB:
                    rootFileName = "我共享的";
                    break;
                case WorkSpaceEnum.SHARE_LINK:
                    rootFileName = "分享链接";
                    break;
                case WorkSpaceEnum.RECYCLE:
                    rootFileName = "个人回收站";
                    break;
                case WorkSpaceEnum.COMPANY_RECYCLE:
                    rootFileName = "企业回收站";
                    break;
                case WorkSpaceEnum.My_SYNC:
                    rootFileName = "同步文件夹";
                    break;
            }
            return rootFileName;
        }
        #region getFileType

        /// <summary>
        /// 判断同步文件是否受限，不符合文件格式要求的文件视为受限制。
        /// </summary>
        /// <param name="fi"></param>
        /// <returns></returns>
        public static FileLimitedType SyncFileLimited(String absPath)
        {
            try
            {
                // Directories are never limited; only files are checked.
                if (Directory.Exists(absPath))
                {
                    return FileLimitedType.OK;
                }

                FileInfo fi = new FileInfo(absPath);

                int pos = fi.Name.LastIndexOf(".");
                if (pos >= 0)
                {
                    // The extension is taken with its dot, for example ".exe" from "setup.exe". It
                    // matches only when SYNC_LIMITED_FORMAT contains it followed by "@&$", so each
                    // entry in that string needs that terminator; the terminator also stops ".doc"
                    // from matching a ".docx@&$" entry. Matching is case-sensitive.
                    string fileType = fi.Name.Substring(pos);

                    if (Program.SYNC_LIMITED_FORMAT.IndexOf(fileType + "@&$") >= 0)
                    {
                        return FileLimitedType.SYNC_MYSELF_LIMITE;
                    }
                }

            }
            catch (Exception)
            {
            }
            // Names without a dot, unmatched extensions and any exception while inspecting the
            // path all end here as OK.
            return FileLimitedType.OK;
        }

        /// <summary>
        /// 判断文件是否隐藏
        /// </summary>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static Boolean isHidden(String filePath)
        {
            try
            {

                FileInfo fi = new FileInfo(filePath);
                // Name tests come first and need no disk access: names ending in ".tmp", such as
                // the copies GetMD5HashFromFile makes, and names starting with "~$" count as
                // hidden.
                if (fi.Name.EndsWith(".tmp") || fi.Name.StartsWith("~$"))
                {
                    return true;
                }
                // A path that no longer exists as either a file or a directory is reported as
                // hidden as well.
                if (!File.Exists(filePath) && !Directory.Exists(filePath))
                {
                    return true;
                }
               
                // Masking keeps only the Hidden bit, so a file that is also ReadOnly or Archive
                // still tests correctly; an invalid path throws and gives false.
                FileAttributes attr = fi.Attributes & FileAttributes.Hidden;
                return (attr == FileAttributes.Hidden);
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion getFileType

        /// <summary>
        /// 编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static String UrlEncodeUTF8(String str)
        {
            try
            {
                // Characters are written as UTF-8 bytes in %xx form with lower-case hex and spaces
                // become "+", so "a b" gives "a+b". If encoding throws, the input is returned
                // unencoded.
                return HttpUtility.UrlEncode(str, Encoding.UTF8);
            }
            catch (System.Exception)
            {
                return str;
            }

        }

        internal static string GetJidFromUserId(string userId)
        {
            // Builds an XMPP address of the form user@domain: user id "42" becomes "42@" followed
            // by CommonConstant.XMPP_SERVER.
            return userId + "@" + CommonConstant.XMPP_SERVER;
        }

        /// <summary>
        /// 判断权限是否为管理员权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsAdminPermission(string permission)
        {
            // A permission is a six-character flag string, one flag per position: 0 admin, 1
            // upload, 2 download, 3 preview, 4 edit, 5 forbid, read by this and the next five
            // methods. Anything not exactly six characters long grants nothing. Example: "011110"
            // passes the upload, download, preview and edit checks and fails admin and forbid.
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }

            if (permission.Substring(0, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断权限是否拥有上传权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsUploadPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }

            // Position 1; only the character '1' counts as granted, any other character as not
            // granted.
            if (permission.Substring(1, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断权限是否拥有下载权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsDownloadPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }

            // Position 2; "001100" and "011100" grant download, "000100" does not.
            if (permission.Substring(2, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断权限是否拥有预览权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsPreviewPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }

            // Position 3; every role string named in ParsePerminssionToName except "010000" has it
            // set.
            if (permission.Substring(3, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断权限是否拥有编辑权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsEditPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }

            // Position 4; among the named role strings only "011110" and "111110" have it set.
            if (permission.Substring(4, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断权限是否拥有禁用权限
        /// </summary>
        /// <param name="permission"></param>
        /// <returns></returns>
        public static bool IsForbidPermission(string permission)
        {
            if (string.IsNullOrEmpty(permission) || permission.Length != 6)
            {
                return false;
            }
            // Position 5; among the strings ParseTypeToPerminssion produces only "000001" sets it.
            if (permission.Substring(5, 1).Equals("1"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 将权限id翻译为权限名称
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ParsePerminssionToName(string permission)
        {
            string result = string.Empty;
            // Null or empty counts as the preview role, the same as "000100". Strings not in the
            // list, such as "000001", give an empty name.
            if (string.IsNullOrEmpty(permission) || permission.Equals("000100"))//预览者
            {
                result = "预览者";
            }
            else if (permission.Equals("001100"))
            {
                result = "查看者";
            }
            else if (permission.Equals("010000"))
            {
                result = "上传者";
            }
            else if (permission.Equals("010100"))
            {
                result = "预览上传者";
            }
            else if (permission.Equals("011100"))
            {
                result = "查看上传者";
            }
            else if (permission.Equals("011110"))
            {
                result = "编辑者";
            }
            else if (permission.Equals("111110"))
            {
                result = "管理员";
            }
            return result;
        }

        /// <summary>
        /// 将权限id翻译为所属成员类型
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static int ParsePerminssionToType(string permission)
        {
            int result = 0;
            // Uses the same string-to-role pairs as ParsePerminssionToName plus "000001" for
            // FORBIDDEN; an unlisted string returns 0.
            if (string.IsNullOrEmpty(permission) || permission.Equals("000100"))//预览者
            {
                result = (int)MemberType.PREVIEW;
            }
            else if (permission.Equals("010000"))
            {
                result = (int)MemberType.UPLOAD;
            }
            else if (permission.Equals("010100"))
            {
                result = (int)MemberType.PREVIEW_UPLOAD;
            }
            else if (permission.Equals("001100"))
            {
                result = (int)MemberType.SEE;
            }
            else if (permission.Equals("011100"))
            {
                result = (int)MemberType.SEE_UPLOAD;
            }
            else if (permission.Equals("011110"))
            {
                result = (int)MemberType.EDIT;
            }
            else if (permission.Equals("111110"))
            {
                result = (int)MemberType.ADMIN;
            }
            else if (permission.Equals("000001"))
            {
                result = (int)MemberType.FORBIDDEN;
            }
            return result;
        }

        /// <summary>
        /// 将成员类型翻译为权限id
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static string ParseTypeToPerminssion(int type)
        {
            // Maps the eight MemberType values back to the strings ParsePerminssionToType reads;
            // any other type falls back to "000100", the same string that direction treats null
            // as.
            string result = "000100";
            if (type == (int)MemberType.PREVIEW)//预览者
            {
                result = "000100";
            }
            else if (type == (int)MemberType.UPLOAD)
            {
                result = "010000";
            }
            else if (type == (int)MemberType.PREVIEW_UPLOAD)
            {
                result = "010100";
            }
            else if (type == (int)MemberType.SEE)
            {
                result = "001100";
            }
            else if (type == (int)MemberType.SEE_UPLOAD)
            {
                result = "011100";
            }
            else if (type == (int)MemberType.EDIT)
            {
                result = "011110";
            }
            else if (type == (int)MemberType.ADMIN)
            {
                result = "111110";
            }
            else if (type == (int)MemberType.FORBIDDEN)
            {
                result = "000001";
            }
            return result;
        }

        public static void EditableFilesList()
        {
            // Dictionary.Add throws on a key already present, so this must run only once per
            // process; IsEditableFile and IsLockFile call it only while their dictionary is empty,
            // and since it fills both, whichever runs first fills both and later checks skip it.
            entries.Add(".c", null);
            entries.Add(".cpp", null);
            entries.Add(".cs", null);
            entries.Add(".doc", null);
            entries.Add(".docx", null);
            entries.Add(".java", null);
            entries.Add(".ppt", null);
            entries.Add(".pptx", null);
            entries.Add(".txt", null);
            entries.Add(".vsd", null);
            entries.Add(".xls", null);
            entries.Add(".xlsx", null);
            lockEntries.Add(".doc", null);
            lockEntries.Add(".docx", null);
            lockEntries.Add(".ppt", null);
            lockEntries.Add(".pptx", null);
            lockEntries.Add(".xls", null);
            lockEntries.Add(".xlsx", null);
        }
        public static bool IsEditableFile(String path)
        {
            if (entries.Count == 0)
            {
                EditableFilesList();
            }
            if (path == null || path == "")
            {
                return false;
            }
            // Path.GetExtension keeps the dot and lower-casing makes the lookup case-insensitive:
            // "Report.DOCX" gives ".docx", which is in the set. A name without an extension gives
            // "" and false.
            string key = Path.GetExtension(path).ToLower();

            if (key.Length <= 0) { return false; }
            return entries.ContainsKey(key);
        }
        public static bool IsLockFile(String path)
        {
            if (lockEntries.Count == 0)
            {
                EditableFilesList();
            }
            if (path == null || path == "")
            {
                return false;
            }
            // Same lookup as IsEditableFile against the smaller Office-only set, so "a.txt" is
            // editable but not a lock file.
            string key = Path.GetExtension(path).ToLower();

            if (key.Length <= 0) { return false; }
            return lockEntries.ContainsKey(key);
        }
        public static Boolean WindowExists(string formText, String formClass = null)
        {
            // FindWindow with a null class matches any window class, so the title alone decides;
            // the title must match exactly.
            IntPtr ptr = NativeMethods.FindWindow(formClass, formText);

            if (ptr != IntPtr.Zero)
            {

                // Control.FromHandle returns a Form only for windows created in this process, so a
                // matching window of another process still yields true but is not activated.
                Form form = Control.FromHandle(ptr) as Form;
                if (form != null)
                {
                    form.Activate();
                }
                return true;
            }

            return false;
        }

        /// <summary>
        /// 根据序列号获得对应颜色
        /// </summary>
        /// <param name="itemindex"></param>
        /// <returns></returns>
        public static Color Get_Color(int itemindex)
        {
            Color color = new Color();
            // The index cycles through five colors. The C# remainder keeps the sign of the
            // dividend, so a negative index such as -1 gives -1 and lands on the default yellow.
            int num = itemindex % 5;
            switch (num)
            {
                case 0: color = Color.FromArgb(244, 67, 54); break;
                case 1: color = Color.FromArgb(76, 175, 80); break;
                case 2: color = Color.FromArgb(33, 150, 243); break;
                case 3: color = Color.FromArgb(255, 152, 0); break;
                case 4: color = Color.FromArgb(156, 39, 176); break;
                default: color = Color.Yellow; break;
            }
            return color;
        }

        /// <summary>
        /// 根据序列号获得对应图片
        /// </summary>
        /// <param name="itemindex"></param>
        /// <returns></returns>
        public static Image Get_Image(int itemindex)
        {
            Image img = null;
            // Same five-step cycle as Get_Color; a negative index falls to the default orange
            // image, which is also the image for a remainder of 0.
            int num = itemindex % 5;
            switch (num)
            {
                case 0: img = Resources.circle_orange; break;
                case 1: img = Resources.circle_green; break;
                case 2: img = Resources.circle_purple; break;
                case 3: img = Resources.circle_blue; break;
                case 4: img = Resources.circle_red; break;
                default: img = Resources.circle_orange; break;
            }
            return img;
        }

        /// <summary>
        /// 生成唯一的id
        /// </summary>
        /// <returns></returns>
        public static long GenerateId()
        {
            long id = 0;
            byte[] buffer;
            try
            {
                // The first eight of the GUID's sixteen bytes become the id, so it can be negative
                // and is random rather than sequential; the counter from GenerateSyncObjMainKey is
                // used only if this throws.
                buffer = Guid.NewGuid().ToByteArray();
                id = BitConverter.ToInt64(buffer, 0);
            }
            catch (Exception)
            {
                id = CommonUtils.GenerateSyncObjMainKey();
            }
            return id;
        }

        /// <summary>
        /// Process-wide counter behind GenerateSyncObjMainKey; it starts at 0 and is not stored
        /// anywhere, so it restarts with each run.
        /// </summary>
        private static long syncObjMainKey = 0;
        /// <summary>
        /// An instance property over a static field, so reading it needs a CommonUtils instance,
        /// and it shows the last value handed out.
        /// </summary>
        public long SyncObjMainKey
        {
            get
            {
                return syncObjMainKey;
            }
        }

        public static long GenerateSyncObjMainKey()
        {
            // Pre-increment, so the first call returns 1 and each later call returns one more.
            syncObjMainKey++;
            return syncObjMainKey;
        }

        /// <summary>
        /// 判断文件是否受限制
        /// </summary>
        /// <param name="absPath"></param>
        /// <returns></returns>
        public static FileLimitedType FileLimited(String absPath)
        {
            try
            {
                if (Directory.Exists(absPath))
                {
                    return FileLimitedType.OK;
                }

                FileInfo fi = new FileInfo(absPath);

                // The check applies only when the runtime context's flag is set; otherwise every
                // file passes.
                if (RuntimeContext.GetContext().uploadLimitDocTypeFlag)
                {
                    int pos = fi.Name.LastIndexOf(".");
                    if (pos == -1)
                    {
                        // With the flag on, a file name with no dot at all is rejected outright.
                        return FileLimitedType.UNVALIDFORMAT;
                    }
                    string fileType = fi.Name.Substring(pos);

                    // Appending a dot to both sides makes the test match whole entries. Example:
                    // with a list text of ".exe.bat" the searched text is ".exe.bat."; "run.bat"
                    // looks for ".bat." and is rejected, while "x.ba" looks for ".ba." and passes.
                    // The test is case-sensitive.
                    if ((RuntimeContext.GetContext().uploadLimitDocType + ".")
                        .IndexOf(fileType + ".") >= 0)
                    {
                        return FileLimitedType.UNVALIDFORMAT;
                    }
                }
            }
            catch (Exception e)
            {
            }
            // Any exception in the checks, for example from an invalid path, also counts as OK.
            return FileLimitedType.OK;
        }

        /// <summary>
        /// 判断是否是系统路径
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static bool IsSystemPath(string path)
        {
            // The path is upper-cased before every comparison. Drive roots come back from
            // GetLogicalDrives with a trailing backslash, such as C:\, so c:\ matches but C:
            // without the backslash does not.
            path = path.ToUpper();

            string[] stringDrives = Directory.GetLogicalDrives();
            foreach (string stringDrive in stringDrives)
            {
                if (string.Equals(stringDrive, path)) return true;
            }

            // Any path ending in the desktop folder name counts as a system path whatever its
            // parent, for example D:\WORK\DESKTOP; 桌面 is unchanged by upper-casing.
            if (path.EndsWith("桌面")
                || path.EndsWith("Desktop")
                || path.EndsWith("Desktop\\")
                || path.EndsWith("DESKTOP")
                || path.EndsWith("DESKTOP\\"))
            {
                return true;
            }

            return false;
        }

        public static bool isDirectory(string filePath)
        {
            if (File.Exists(filePath))
            {
                return false;
            }
            if (Directory.Exists(filePath))
            {
                return true;
            }

            // For a path that exists as neither, the answer is guessed from the text: no dot
            // anywhere means a directory. Example: C:\new\folder gives true, while C:\v1.0\logs
            // gives false because of the dot in a parent name.
            if (filePath.IndexOf(".") < 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 判断文件名是否合法
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public static bool ValidFileName(string fileName)
        {
            if (String.IsNullOrEmpty(fileName))
            {
                return false;
            }

            //判断长度  
            if (fileName.Length > 128)
            {
                return false;
            }

            //判断非法字符
            if (fileName.IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) >= 0) //IndexOfAny找到指定数组中的任意字符；如果找到，则为该实例内指定数组中的任何字符第一个匹配项的索引位置；否则为负一 (-1)。
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 将秒计数转换为00：00：00
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static string TransTimeSecondIntToString(long second)
        {

            // Negative input returns an empty string, the same result as the catch below.
            if (second < 0)
            {
                return "";
            }

            string timeStr = "";

            try
            {
                //小时
                long hour = second / 3600;
                // For 3725 seconds: hour is 3725 / 3600 = 1, minute is (3725 % 3600) / 60 = 2 and
                // second is 3725 % 60 = 5, giving "01:02:05".
                long minute = (second % 3600) / 60;
                long secon = second % 60;

                // Each part is zero-padded to two digits. A day or more, 86400 seconds and up, is
                // not formatted and returns the text 大于1天 instead; 86399 gives "23:59:59".
                if (hour < 10)
                {
                    timeStr += ("0" + hour.ToString());
                }
                else if (hour < 24)
                {
                    timeStr += (hour.ToString());
                }
                else
                {
                    return "大于1天";
                }

                timeStr = timeStr + ":";

                if (minute < 10)
                {
                    timeStr += ("0" + minute.ToString());
                }
                else
                {
                    timeStr += minute.ToString();
                }
                timeStr = timeStr + ":";

                if (secon < 10)
                {
                    timeStr += ("0" + secon.ToString());
                }
                else
                {
                    timeStr += secon.ToString();
                }
            }
            catch (Exception)
            {
                return "";
            }

            return timeStr;
        }

        /// <summary>
        /// 将秒计数转换为时分秒形式
        /// </summary>
        /// <param name="second"></param>
        /// <returns></returns>
        public static string TransTimeSecondLongToString(long second)
        {

            if (second < 0)
            {
                return "";
            }

            string timeStr = "";

            try
            {
                //小时
                long hour = second / 3600;
                long minute = (second % 3600) / 60;
                long secon = second % 60;

                if (hour < 10)
                {
                    timeStr += ("0" + hour.ToString());
                }
                else if (hour < 24)
                {
                    timeStr += (hour.ToString());
                }
                else
                {
                    return "大于1天";
                }

                // Same arithmetic and padding as TransTimeSecondIntToString with 时, 分 and 秒 as
                // unit markers, so 3725 seconds gives "01时02分05秒".
                timeStr = timeStr + "时";

                if (minute < 10)
                {
                    timeStr += ("0" + minute.ToString());
                }
                else
                {
                    timeStr += minute.ToString();
                }
                timeStr = timeStr + "分";

                if (secon < 10)
                {
                    timeStr += ("0" + secon.ToString());
                }
                else
                {
                    timeStr += secon.ToString();
                }
                timeStr = timeStr + "秒";
            }
            catch (Exception)
            {
                return "";
            }

            return timeStr;
        }

        /// <summary>
        /// DateTime时间格式转换为字符串格式
        /// </summary>
        /// <param name="time"> 时间</param>
        /// <returns>格式化后的时间字符串</returns>
        public static string DateTimeConvert(DateTime time)
        {
            // "hh" is the 12-hour clock with no AM/PM marker, so 13:05:09.250 is written as
            // "01:05:09.250" after the date.
            return time.ToString("yyyy-MM-dd hh:mm:ss.fff");
        }

        public static Boolean FileEditedLocally(WorkSpaceEnum ws)
        {
            // The workspace argument is not read; every call returns true.
            return true;
        }

        /// <summary>
        /// 重名文件则添加"- 副本"字眼
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string AddCopyToFile(string fileName)
        {
            // A fileName that does not exist is returned unchanged. Otherwise the suffix is added
            // repeatedly to the growing name until a free one is found: "a.txt" becomes "a -
            // 副本.txt", then "a - 副本 - 副本.txt". No file is created, so the name is only known to be
            // free at the moment of the check.
            string strTempName = fileName;
            FileInfo fi = new FileInfo(fileName);
            //有则添加"副本"字符名
            while (fi.Exists)
            {
                string nameExt = " - 副本";
                if (fileName.LastIndexOf('.') != -1)
                {
                    strTempName = fileName.Substring(0, fileName.LastIndexOf("."));
                    strTempName += nameExt;
                    strTempName += fileName.Substring(fileName.LastIndexOf("."));
                }
                else
                    strTempName = fileName + nameExt;

                // fileName takes the new name so the next round adds another suffix to it rather
                // than to the original.
                fileName = strTempName;
                fi = new FileInfo(strTempName);
            }
            return strTempName;
        }

        public static string GetNewFileName(int fileType)
        {
            string name = "";
            // 0 gives a folder name with no extension and 1 to 3 give Office document names; any
            // other type returns an empty string.
            if (fileType == 0)
            {
                name = "新建文件夹";
            }
            else if (fileType == 1)
            {
                name = "新建Word文档.docx";
            }
            else if (fileType == 2)
            {
                name = "新建演示文稿.pptx";
            }
            else if (fileType == 3)
            {
                name = "新建Excel工作表.xlsx";
            }
            return name;
        }

        public static Image GetImage(string imagePath)
        {
            string projectName = Assembly.GetExecutingAssembly().GetName().Name.ToString();
            // Resource names are the assembly name, a dot and imagePath with folders separated by
            // dots, such as "Image.FileIcon.word.png" after that name; the stream comes from the
            // running assembly, so the images have to be embedded resources in it.
            return Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(projectName + "." + imagePath));
        }

        public static void AddImageList(ImageList imageList)
        {
            // The list is cleared first, so the insertion order below alone fixes the indices
            // GetFolderIconId and GetFileIconId return: entries 0 to 4 are folder icons, 5 to 14
            // common file types ending with unknow at 14, and 15 onward special formats up to
            // xmind at 30. Inserting or reordering an entry shifts every later index.
            imageList.Images.Clear();
            // ColorDepth is set before any image is added because changing it on a WinForms
            // ImageList discards the images already in it; 32-bit depth keeps the PNG alpha
            // channel.
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            imageList.Images.Add(GetImage("Image.FileIcon.foldBig.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.foldCompany.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.foldShare.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.foldSync.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.foldSyncAndShare.png"));

            imageList.Images.Add(GetImage("Image.FileIcon.word.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.excel.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.ppt.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.pdf.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.txt.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.zip.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.jpg.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.mp3.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.movie.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.unknow.png"));

            imageList.Images.Add(GetImage("Image.FileIcon.adobebridge.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.ae.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.ai.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.cad.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.cdr.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.dw.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.fireworks.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.flash.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.html.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.incopy.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.indesign.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.outlook.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.pr.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.ps.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.stockPhotos.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.xmind.png"));
        }

        public static void AddSmallImageList(ImageList imageList)
        {
            // Mirrors AddImageList entry for entry through index 29 so the same icon ids work with
            // either list; position 4 reuses the large foldSyncAndShare image.
            imageList.Images.Clear();
            imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;

            imageList.Images.Add(GetImage("Image.FileIcon.small_folder.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_foldCompany.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_foldShare.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_foldSync.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.foldSyncAndShare.png"));

            imageList.Images.Add(GetImage("Image.FileIcon.small_word.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_excel.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_ppt.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_pdf.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_txt.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_zip.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_jpg.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_mp3.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_movie.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_unknow.png"));

            imageList.Images.Add(GetImage("Image.FileIcon.small_adobebridge.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_ae.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_ai.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_cad.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_cdr.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_dw.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_fireworks.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_flash.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_html.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_incopy.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_indesign.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_outlook.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_pr.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_ps.png"));
            imageList.Images.Add(GetImage("Image.FileIcon.small_stockPhotos.png"));
        }

        #region RandomStr
        /// <summary>
        /// 判断输入字符串是否全为数字或英文
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static bool IsNumAndEnCh(String input)
        {
            // Anchored at both ends with +, so the whole string must be one or more ASCII letters
            // or digits; an empty string gives false and null throws ArgumentNullException.
            string pattern = @"^[A-Za-z0-9]+$";
            Regex re = new Regex(pattern);
            return re.IsMatch(input);
        }

        /// <summary>
        /// 返回一个随机数字符串
        /// </summary>
        /// <param name="length">设置返回长度</param>
        /// <returns></returns>
        public static string GetRand(int length)
        {
            string str = "";
            List<string> randList = new List<string>();
            // The candidate list is the ten digits followed by the lower-case letters from ASCII
            // codes 97 to 122, 36 entries in all.
            for (int i = 0; i < 10; i++)
            {
                randList.Add(i.ToString());
            }
            for (int i = 97; i < 123; i++)
            {
                randList.Add(Encoding.GetEncoding("ASCII").GetString(new byte[] { (byte)i }));
            }

            // Random is seeded from the clock on each call; characters are appended one at a time,
            // so a length of 0 or less returns an empty string.
            Random rnd = new Random();
            for (int i = 0; i < length; i++)
            {
                int strCount = rnd.Next(0, 35);
                str += randList[strCount];
            }
            return str;
        }
        #endregion

        /// <summary>
        /// 检查同步盘路径是否不合法（在同步文件夹中的子文件夹）
        /// </summary>
        /// <param name="syncPath"></param>
        /// <returns></returns>
        public static bool CheckPathValidForSync(string syncPath)
        {
            try
            {
                // A path that does not exist is reported as not nested, that is false.
                if (!Directory.Exists(syncPath))
                {
                    return false;
                }

                DirectoryInfo dirInfo = new DirectoryInfo(syncPath);
                // Walks up from the path's parent to the drive root and returns true when any
                // ancestor equals a registered sync folder's LocalFoldPath, compared
                // case-insensitively; the path itself being a sync folder does not count. Example:
                // with sync folder D:\Sync, D:\Sync\a\b is matched at its second parent and gives
                // true.
                while (dirInfo.Parent != null)
                {
                    // With no sync folders registered, nothing can contain the path, so false is
                    // returned.
                    if (RuntimeContext.GetContext().syncFoldUnitList == null || RuntimeContext.GetContext().syncFoldUnitList.Count == 0) return false;
                    foreach (SyncFoldUnit item in RuntimeContext.GetContext().syncFoldUnitList)
                    {
                        if (string.Compare(dirInfo.Parent.FullName, item.syncFoldInfo.LocalFoldPath, true) == 0)
                        {
                            return true;
                        }
                    }
                    dirInfo = dirInfo.Parent;
                }
                return false;
            }
            catch (Exception)
            {
                // An exception counts as the path being inside a sync folder, so the check reports
                // it as invalid.
                return true;
            }
        }



        /// <summary>
        /// 圆角矩形填充
        /// </summary>
        /// <param name="g"></param>
        /// <param name="brush"></param>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        public static void FillRoundRectangle(Graphics g, Brush brush, Rectangle rect, int cornerRadius)
        {
            // The path is built per call and disposed as soon as filling ends.
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                g.FillPath(brush, path);
            }
        }

        /// <summary>
        /// 创建一个圆角矩形
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        /// <returns></returns>
        public static GraphicsPath CreateRoundedRectanglePath(Rectangle rect, int cornerRadius)
        {
            // The figure runs clockwise from the top-left corner; each corner is a quarter circle
            // of radius cornerRadius drawn inside a square of side 2 x cornerRadius at that
            // corner, with angles measured clockwise from the positive x axis. GraphicsPath joins
            // each segment to the next, so straight pieces need not end exactly where arcs begin.
            // Example: rect (0,0,100,50) with radius 10 puts the top-left arc in the box 0,0,20,20
            // and the top-right one at x 80.
            GraphicsPath roundedRect = new GraphicsPath();
            roundedRect.AddArc(rect.X, rect.Y, cornerRadius * 2, cornerRadius * 2, 180, 90);
            roundedRect.AddLine(rect.X + cornerRadius, rect.Y, rect.Right - cornerRadius * 2, rect.Y);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y, cornerRadius * 2, cornerRadius * 2, 270, 90);
            roundedRect.AddLine(rect.Right, rect.Y + cornerRadius * 2, rect.Right, rect.Y + rect.Height - cornerRadius * 2);
            roundedRect.AddArc(rect.X + rect.Width - cornerRadius * 2, rect.Y + rect.Height - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 0, 90);
            roundedRect.AddLine(rect.Right - cornerRadius * 2, rect.Bottom, rect.X + cornerRadius * 2, rect.Bottom);
            roundedRect.AddArc(rect.X, rect.Bottom - cornerRadius * 2, cornerRadius * 2, cornerRadius * 2, 90, 90);
            roundedRect.AddLine(rect.X, rect.Bottom - cornerRadius * 2, rect.X, rect.Y + cornerRadius * 2);
            // CloseFigure joins the last point back to the start; the caller owns the returned
            // path and must dispose it, as FillRoundRectangle and DrawRoundRectangle do with
            // using.
            roundedRect.CloseFigure();
            return roundedRect;
        }

        /// <summary>
        /// 圆角矩形描边
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="rect"></param>
        /// <param name="cornerRadius"></param>
        public static void DrawRoundRectangle(Graphics g, Pen pen, Rectangle rect, int cornerRadius)
        {
            using (GraphicsPath path = CreateRoundedRectanglePath(rect, cornerRadius))
            {
                // Strokes the same outline FillRoundRectangle fills, so a fill and an outline with
                // equal arguments line up.
                g.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// 检测网络是否连接
        /// </summary>
        /// <returns></returns>
        public static bool IsLanAlive()
        {
            // IsNetworkAlive returns true when the system sees a network connection and writes the
            // kinds of connection it found into the flags argument; since that argument is the
            // static field, the field holds that reported value after the call.
            return IsNetworkAlive(ref NETWORK_ALIVE_LAN);
        }

        #region 检测网络
        /// <summary>
        /// Bit values for the connection kinds that IsNetworkAlive reports in its flags argument:
        /// 1, 2 and 4.
        /// </summary>
        static int NETWORK_ALIVE_LAN = 0x1;

        static int NETWORK_ALIVE_WAN = 0x2;

        static int NETWORK_ALIVE_AOL = 0x4;

        /// <summary>
        /// 判断是否联网,注,非连接接口
        /// </summary>
        /// <returns>是否联网</returns>
        public static bool InternetConnectedState()
        {
            // Only the presence of a network connection is checked; no server is contacted.
            return IsLanAlive();
        }
        #endregion

        /// <summary>
        /// RSA加密字符串
        /// </summary>
        /// <param name="content">加密内容</param>
        /// <returns>加密结果</returns>
        public static String RSAEncrypt(String content)
        {
            RSACryptoServiceProvider cp = new RSACryptoServiceProvider();

            // Loading the XML key gives a provider with only the public parameters, which is all
            // Encrypt needs.
            cp.FromXmlString(RSAKEY);

            // false selects PKCS#1 v1.5 padding rather than OAEP; the padding is random, so the
            // same content gives a different Base64 string on each call. The UTF-8 content must be
            // at least 11 bytes shorter than the key's modulus, or Encrypt throws
            // CryptographicException.
            byte[] result = cp.Encrypt(Encoding.UTF8.GetBytes(content), false);

            return Convert.ToBase64String(result);
        }




        /// <summary>
        /// 根据路径新建文件
        /// </summary>
        /// <param name="dragItemTempFileName"></param>
        internal static void CreateDragItemTempFile(string dragItemTempFileName)
        {
            FileStream fs = null;
            try
            {
                // FileMode.Create makes an empty file or truncates an existing one to zero length;
                // an IOException, such as the file being held open, is ignored and leaves the file
                // as it was, while other exceptions such as denied access reach the caller.
                fs = new FileStream(dragItemTempFileName, FileMode.Create);
            }
            catch (IOException ex)
            {

            }
            finally
            {
                // The handle is closed at once so the empty file is not left locked.
                if (fs != null)
                {
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                }
            }
        }

       
        /// <summary>
        /// 弹出消息对话框
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="icon"></param>
        /// <param name="owner"></param>
        public static void ShowMessageBox(String msg, MyMessageBoxIcon icon = MyMessageBoxIcon.Warning ,Form owner=null)
        {
            // Shows a toast with a fixed caption and only an OK button; a null owner is passed
            // through unchanged.
            MyMessageBox.Toast(owner,msg,"八兜提示",icon, MyMessageBoxButtons.OK); 
        }

        /// <summary>
        /// 通知shell目录文件有更新，刷新图标层叠菜单
        /// </summary>
        /// <param name="path"></param>
        public static void RefreshFold(string path)
        {
            //刷新关联的菜单
            IntPtr pntPath = Marshal.StringToHGlobalUni(path);
            // The shell call takes raw pointers, so the path is copied into unmanaged memory as a
            // null-terminated UTF-16 string and freed right after the call returns.
            SHChangeNotify(0x00002000, 0x2005, pntPath, IntPtr.Zero);
            Marshal.FreeHGlobal(pntPath);
        }

        #region 配置文件读取类

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);

        [DllImport("kernel32")]
        private static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);

        public static string Read(string section, string key, string def, string filePath)
        {
            // The value is read into a 1024-character buffer, so longer values come back cut to
            // 1023 characters; a missing section, key or file yields def.
            StringBuilder temp = new StringBuilder(1024);
            GetPrivateProfileString(section, key, def, temp, 1024, filePath);
            return temp.ToString();
        }

        public static int Write(string section, string key, string value, string filePath)
        {
            // A missing file is not created: 0 is returned, the same as the API's failure result,
            // and nonzero means the write succeeded. When the file exists, a missing section or
            // key is added to it.
            if (!File.Exists(filePath)) return 0;
            return WritePrivateProfileString(section, key, value, filePath);
        }
        /// <summary>
        /// 删除指定段的信息
        /// </summary>
        /// <param name="section"></param>
        /// <param name="filePath"></param>
        /// <returns></returns>
        public static int DeleteSection(string section, string filePath)
        {
            // A null key makes WritePrivateProfileString remove the whole section with all its
            // keys.
            return Write(section, null, null, filePath);
        }

        public static int DeleteKey(string section, string key, string filePath)
        {
            // A null value removes just this key from the section and leaves the rest of it in
            // place.
            return Write(section, key, null, filePath);
        }
        #endregion
    }
}
