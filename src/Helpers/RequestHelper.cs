/*
 * Wraps the cloud service's HTTP API in static calls that each return a ResultResponse parsed from
 * the server's JSON reply. Most methods follow one path: write a debug log line, have a
 * CloudBoxRequest factory build the request, send it with NetManager.SendHttpRequest inside a
 * using block, check for HTTP 200 with NetManager.ConfirmStatusCode, and deserialize the body.
 * Login and logout also copy any Set-Cookie header into the shared RuntimeContext. For uploads,
 * UploadFile, FileBreakPos, FastUpload and BreakPosUpload first try a hash-only upload and then
 * send the file in resumable pieces. DownLoadFile pulls a file in 4 MiB ranges into a temporary
 * file, verifies it and moves it into place.
 */
namespace CloudBox.Helpers
{
    using CloudBox.Connection;
    using CloudBox.Context;
    using CloudBox.Disk;
    using CloudBox.Utils;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Holds no instance state: every member is a constant, a static method or the static logger,
    /// so callers use it as RequestHelper.X without creating an object. The shared state it touches
    /// lives in RuntimeContext (the cookie string and the current user id) and in whatever
    /// NetManager keeps.
    /// </summary>
    internal class RequestHelper
    {
        //大小
        public const long SIZE_KB = 1024;
        /// <summary>
        /// Binary units: each step multiplies by 1024, so SIZE_MB is 1,048,576 bytes and SIZE_GB,
        /// below, is 1,073,741,824 bytes.
        /// </summary>
        public const long SIZE_MB = SIZE_KB * SIZE_KB;
        public const long SIZE_GB = SIZE_MB * SIZE_KB;
        /// <summary>
        /// SIZE_TB is 1,099,511,627,776 bytes and SIZE_PB is 1,125,899,906,842,624 bytes. Both are
        /// well inside the range of long, whose maximum is about 9.2 × 10^18, so the constant
        /// folding cannot overflow.
        /// </summary>
        public const long SIZE_TB = SIZE_GB * SIZE_KB;
        public const long SIZE_PB = SIZE_TB * SIZE_KB;
        /// <summary>
        /// Block length for UploadFile's large-file path, 67,108,864 bytes. The file is hashed in
        /// blocks of this size, and a resume restarts at the beginning of the block that holds the
        /// server's stored offset.
        /// </summary>
        public const long SIZE_BLOCK = 64 * SIZE_MB; //分块大小
        /// <summary>
        /// Largest byte range sent in one upload request, 4,194,304 bytes. BreakPosUpload sends a
        /// file no bigger than this in a single request and anything bigger in pieces of this size.
        /// DownLoadFile also uses it as the range it asks for in each download request.
        /// </summary>
        public const long SIZE_BREAK_BLOCK = 4 * SIZE_MB;
        //大文件阀值
        public const long SIZE_BIG_FILE = 2 * SIZE_GB;
        /// <summary>
        /// 下载文件每块大小
        /// </summary>
        public const long SIZE_DOWN_BLOCK = 4 * SIZE_MB;

        #region 用户相关

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        /// <param name="isVerify"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static ResultResponse UserLogin(String userName, String password, Boolean isVerify, String code)
        {
            // Only the user name, the verify flag and the code reach the log. The password is left
            // out of the debug output.
            if (log.IsDebugEnabled)
            {
                log.Debug("UserLogin: userName = " + userName + " isVerify"
                    + isVerify + " code = " + code);
            }
            // CommonUtils.RSAEncrypt turns the password into ciphertext before the request exists,
            // so MakeLoginRequest only sees the encrypted form. The plain value is passed nowhere
            // else.
            String rspassword = CommonUtils.RSAEncrypt(password);
            // isVerify and code go to the request builder unchanged. This method does not check
            // whether code is empty when isVerify is true.
            CloudBoxRequest request = CloudBoxRequest.MakeLoginRequest(userName, rspassword, isVerify, code);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                // The status check runs before the cookie is read, so whatever ConfirmStatusCode
                // does with a non-200 reply happens before any session state is changed.
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                // The stored cookie is replaced only when the reply carries Set-Cookie. A reply
                // without that header leaves the previous RuntimeContext.Cookies value in place.
                if (response.Headers["Set-Cookie"] != null)
                {
                    // The raw header text is stored as it arrives, with no parsing into separate
                    // cookies or attributes.
                    RuntimeContext.GetContext().Cookies = response.Headers["Set-Cookie"];
                }
                // The body is parsed after the cookie is saved. Whether the login itself succeeded
                // is read by the caller from the returned object, not decided here.
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 用户退出
        /// </summary>
        /// <returns></returns>
        public static ResultResponse UserLoginOut()
        {
            // Same round trip as UserLogin but with no credentials. If the logout reply carries
            // Set-Cookie, that value overwrites the stored cookie string, so the context ends up
            // holding whatever the server sends back at logout.
            if (log.IsDebugEnabled)
            {
                log.Debug("UserLoginOut:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLoginOut();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                if (response.Headers["Set-Cookie"] != null)
                {
                    RuntimeContext.GetContext().Cookies = response.Headers["Set-Cookie"];
                }
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 发送短信码
        /// </summary>
        /// <param name="mobile"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ResultResponse SendMSG(String mobile, int type)
        {
            // mobile and type are passed to MakeSendMSG unchanged. No format check is made on the
            // number, and the meaning of the integer type values belongs to the request builder
            // and the server.
            if (log.IsDebugEnabled)
            {
                log.Debug("sendMSG: mobile = " + mobile + " type = "+type);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSendMSG(mobile, type);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }


        /// <summary>
        /// 获取用户信息
        /// </summary>
        /// <returns></returns>
        public static ResultResponse UserInfo()
        {
            // Takes no arguments, so any identification of the user has to come from the request
            // layer (for example the cookie string kept in RuntimeContext) rather than from a
            // parameter here.
            if (log.IsDebugEnabled)
            {
                log.Debug("userInfo:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeUserInfo();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 个人可用空间
        /// </summary>
        /// <returns></returns>
        public static ResultResponse UserSpace()
        {
            // Built by MakeUserSpace. The space figures arrive inside the ResultResponse data and
            // are not converted or summed locally.
            if (log.IsDebugEnabled)
            {
                log.Debug("userSpace:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeUserSpace();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取用户配额与车架空间信息
        /// </summary>
        /// <returns></returns>
        public static ResultResponse LeftSpace()
        {
            // Differs from UserSpace only in the request builder, MakeLeftSpace. The status check
            // and JSON parsing are the same.
            if (log.IsDebugEnabled)
            {
                log.Debug("userSpace:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLeftSpace();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取用户存储空间分析信息
        /// </summary>
        /// <returns></returns>
        public static ResultResponse UserSpaceAnalyze()
        {
            // Another parameterless query. The analysis arrives as parsed JSON, and no local
            // aggregation or caching is done.
            if (log.IsDebugEnabled)
            {
                log.Debug("userSpaceAnalyze:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeUserSpaceAnalyze();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        
        /// <summary>
        /// 修改个人名字
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public static ResultResponse UserUpdateName(String userName)
        {
            // The new name is sent as given. Nothing trims it or checks it for empty or over-long
            // values before MakeUserUpdateName builds the request.
            if (log.IsDebugEnabled)
            {
                log.Debug("userUpdateName: userName = " + userName);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeUserUpdateName(userName);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改手机号
        /// </summary>
        /// <param name="newMobile"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static ResultResponse UserModifyMobile(String newMobile,String code)
        {
            // The new number and the verification code are forwarded unchanged. SendMSG is not
            // called here, so getting a code is left to the caller before this call.
            if (log.IsDebugEnabled)
            {
                log.Debug("userModifyMobile: newMobile = " + newMobile+" code = "+code);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeUserModifyMobile(newMobile, code);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="password"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static ResultResponse UserModifyPassWord(String password, String code)
        {
            // Only the code is logged. The new password is kept out of the debug output.
            if (log.IsDebugEnabled)
            {
                log.Debug("userModifyPassWord: code = "+code);
            }
            // As in UserLogin, the password is RSA-encrypted by CommonUtils before
            // MakeUserModifyPassWord runs, so the request carries only the ciphertext.
            String rspassword = CommonUtils.RSAEncrypt(password);
            CloudBoxRequest request = CloudBoxRequest.MakeUserModifyPassWord(rspassword,code);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取部门树。。。部门人员
        /// </summary>
        /// <param name="isHasUser"></param>
        /// <param name="departId"></param>
        /// <param name="isRemoveOwn"></param>
        /// <param name="removeUsers"></param>
        /// <returns></returns>
        public static ResultResponse DepartmentTree(Boolean isHasUser, String departId, Boolean isRemoveOwn, String[] removeUsers)
        {
            // With debug logging enabled, removeUsers must not be null, because ToString is called
            // on it to build the log line. With debug off, the array goes to the builder
            // untouched.
            if (log.IsDebugEnabled)
            {
                log.Debug("userModifyPaDepartmentTreessWord: isHasUser = " + isHasUser.ToString() +" departId = "+departId+" isRemoveOwn = "+isRemoveOwn.ToString()+ " removeUsers = " + removeUsers.ToString());
            }
            // All four values go to MakeDepartmentTree in this method's own order. Including
            // users, choosing the starting department and leaving users out are all decided by the
            // request and the server.
            CloudBoxRequest request = CloudBoxRequest.MakeDepartmentTree(isHasUser, departId, isRemoveOwn, removeUsers);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion


        #region 消息相关

        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <param name="unRead"></param>
        /// <returns></returns>
        public static ResultResponse MsgGetList(int page, int count, Boolean unRead)
        {
            // page and count are forwarded without range checks, so zero or negative values reach
            // the server as given. unRead is passed through as a flag.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgGetList: page = " + page+ " count = "+count+ "unRead = "+unRead);
            }
            // The builder takes page, count and unRead in the same order as this method.
            CloudBoxRequest request = CloudBoxRequest.MakemMsgGetList(page,count,unRead);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取消息数量
        /// </summary>
        /// <returns></returns>
        public static ResultResponse MsgGetCount()
        {
            // Parameterless. The count comes back inside the ResultResponse rather than as a
            // number returned by this method.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgGetCount:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakemMsgGetCount();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 设置消息已读
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse MsgSetRead(String id)
        {
            // Marks a single message by id. A null id is concatenated into the log as an empty
            // string and then handed to the builder unchanged.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgSetRead: id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakemMsgSetRead(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 设置消息全已读
        /// </summary>
        /// <returns></returns>
        public static ResultResponse MsgSetAllRead()
        {
            // Takes no ids, so the scope of the change is decided entirely by the request that
            // MakemMsgSetAllRead builds.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgSetAllRead: ");
            }
            CloudBoxRequest request = CloudBoxRequest.MakemMsgSetAllRead();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse MsgDelete(String id)
        {
            // Deletes by a single id. There is no array overload here, so removing several
            // messages means one call and one round trip per id.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgDelete: id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakemMsgDelete(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 清空消息
        /// </summary>
        /// <returns></returns>
        public static ResultResponse MsgClear()
        {
            // Takes no arguments, like MsgSetAllRead. The reply is parsed the same way whether or
            // not there was anything to clear.
            if (log.IsDebugEnabled)
            {
                log.Debug("msgClear: ");
            }
            CloudBoxRequest request = CloudBoxRequest.MakemMsgClear();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion

        /// <summary>
        /// 获取用户头像图片
        /// </summary>
        /// <returns></returns>
        public static String GetUserImageUrl()
        {
            // Unlike its neighbours, this sends nothing. It returns the string that
            // CloudBoxRequest.GetUserImageStr builds, so no status check or JSON parsing happens
            // here and the caller fetches the image itself.
            if (log.IsDebugEnabled)
            {
                log.Debug("GetUserImage: ");
            }
            return CloudBoxRequest.GetUserImageStr();
        }

        #region 文件相关


        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="pId"></param>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="isSync"></param>
        /// <param name="noFile"></param>
        /// <returns></returns>
        public static ResultResponse PersonGetFileList(string pId, int count, int page, string order, string asc, Boolean isSync, bool noFile)
        {
            // pId picks the folder, count and page pick the slice, order and asc pick the sort,
            // and isSync and noFile are passed on as flags. The arguments reach
            // MakeGetPersonalFileList in the same order as in this signature.
            if (log.IsDebugEnabled)
            {
                log.Debug("GetPersonalFileList: pid = " + pId + " count = " + count + " page = " + page + "order = " + order + "asc = " + asc + "isSync = " + isSync + "noFile = " + noFile);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGetPersonalFileList(pId, count, page, order, asc, isSync, noFile);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse PersonMoveFile(String[] fileIds, String toId)
        {
            // The whole fileIds array goes out in one request, so moving many files takes one
            // round trip. With debug logging enabled, fileIds must be non-null because its
            // ToString feeds the log line.
            if (log.IsDebugEnabled)
            {
                log.Debug("GetPersonMoveFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePostPersonMoveFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 文件重命名
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="fileId"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse PersonReName(String newName, String fileId, Boolean isSync = false)
        {
            // isSync defaults to false, so callers that pass only the name and the id build the
            // non-sync form of the rename request. Only the name and the id are logged.
            if (log.IsDebugEnabled)
            {
                log.Debug("GetPersonMoveFile: newName = " + newName + " fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePostRenameFile(newName, fileId, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 文件秒传
        /// </summary>
        /// <param name="hash"></param>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="size"></param>
        /// <param name="bSize"></param>
        /// <param name="token"></param>
        /// <param name="fctime"></param>
        /// <param name="fmtime"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse PersonFastUpload(String[] hash, String parentId, String fileName, String size, String bSize, String token, long fctime,
            long fmtime, Boolean isSync)
        {
            // FastUpload calls this for ownerType 0. size and bSize arrive as strings because
            // FastUpload converts its long and long? values with ToString, and a null long?
            // becomes an empty string that way.
            if (log.IsDebugEnabled)
            {
                log.Debug("personFastUpload: hash = " + hash + " parentId = " + parentId + " fileName = " + fileName + " size = " + size + " bSize = " + bSize + " token = "
                    + token + " fctime = " + fctime + " fmtime = " + fmtime);
            }
            // fctime and fmtime are the creation and last-write times that UploadFile turns into
            // longs with CommonUtils.ConvertDateTimeToLong. They pass through untouched.
            CloudBoxRequest request = CloudBoxRequest.MakePostFastUpload(hash, parentId, fileName, size, bSize, token, fctime, fmtime, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取断点
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="ownerType"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultResponse PersonGetBreakPos(String parentId, String fileName, String ownerType, String token)
        {
            // Takes ownerType as a string and builds with MakePostBreakPos. FileBreakPos, further
            // down, takes an int, rewrites ownerType 2 to 0 and uses MakeFileBreakPos. The upload
            // path in this class goes through FileBreakPos.
            if (log.IsDebugEnabled)
            {
                log.Debug("personGetBreakPos: parentId = " + parentId + " fileName = " + fileName + " token = " + token + " ownerType = " + ownerType);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePostBreakPos(parentId, fileName, ownerType, token);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 创建文件夹
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse PersonCreateFold(String parentId, String fileName, Boolean isSync)
        {
            // isSync goes to MakeCreateFold but is not written to the log line.
            if (log.IsDebugEnabled)
            {
                log.Debug("personCreateFold: parentId = " + parentId + " fileName = " + fileName);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCreateFold(parentId, fileName,isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 复制文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse PersonCopyFile(String[] fileIds, String toId)
        {
            // Same shape as PersonMoveFile: one request carries the whole id array with toId as
            // the target, and fileIds must be non-null while debug logging is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("personCopyFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonCopyFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse PersonDeleteFile(String[] fileIds, Boolean isSync)
        {
            // The id array and isSync go out in one request. If the server reports partial
            // success, that shows only inside the returned ResultResponse. No per-file result is
            // built here.
            if (log.IsDebugEnabled)
            {
                log.Debug("personDeleteFile: fileIds = "+fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonDeleteFile(fileIds, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion


        #region 回收站相关

        /// <summary>
        /// 彻底删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse RecycleDeleteFile(String[] ids)
        {
            // The whole id array is forwarded in a single request. With debug logging enabled, ids
            // must not be null.
            if (log.IsDebugEnabled)
            {
                log.Debug("recycleDeleteFile: ids = " +ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeRecycleDeleteFile(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 清空回收站
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        public static ResultResponse RecycleClear(String type)
        {
            // type is a string passed straight to MakeRecycleClear. This method puts no
            // restriction on its value, and null is allowed through.
            if (log.IsDebugEnabled)
            {
                log.Debug("recycleClear: type = " + type);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeRecycleClear(type);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取已删除文件
        /// </summary>
        /// <param name="type"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static ResultResponse RecycleGetFiles(String type, String order, String asc, int page, int count, String key)
        {
            // The builder gets type, order, asc, page, count and key in this signature's order.
            // Here page comes before count, the reverse of PersonGetFileList's parameter order.
            if (log.IsDebugEnabled)
            {
                log.Debug("getRecycleFiles: type = " + type + " order = " + order + " asc = " + asc + " page = " + page + " count = " + count+ " key = " + key);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGetRecycleFiles(type, order, asc, page, count, key);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 从回收站还原文件
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse RestoreFromRecycle(String[] ids)
        {
            // Has the same single-array request shape as RecycleDeleteFile, with ids as the only
            // input.
            if (log.IsDebugEnabled)
            {
                log.Debug("restoreFromRecycle: ids = "+ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeRestoreFromRecycle(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion

        #region 版本相关


        /// <summary>
        /// 展示文件版本信息
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse PersonShowVersions(String fileId)
        {
            // Returns the version list as parsed JSON. The versionId that PersonRestoreVersion
            // expects is one of the values the server puts in that list.
            if (log.IsDebugEnabled)
            {
                log.Debug("showVersions: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonShowVersions(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 还原文件版本
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        public static ResultResponse PersonRestoreVersion(String fileId, String versionId)
        {
            // fileId and versionId are sent as a pair. Nothing here checks that the version
            // belongs to the file; the server's reply decides that.
            if (log.IsDebugEnabled)
            {
                log.Debug("restoreVersion: fileId = " + fileId + " versionId = " + versionId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonRestoreVersion(fileId, versionId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        /// <summary>
        /// 创建在线
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="parentId"></param>
        /// <param name="office"></param>
        /// <returns></returns>
        public static ResultResponse PersonCreateFile(String fileName, String parentId, int office)
        {
            // office is an integer passed to MakePersonCreateFile unchanged. Its allowed values
            // are set by the request builder and the server, not here.
            if (log.IsDebugEnabled)
            {
                log.Debug("personCreateFile: fileName = " + fileName + " parentId = " + parentId + " office = " + office);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonCreateFile(fileName, parentId, office);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取文件夹大小
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse PersonGetFoldSize(String fileId)
        {
            // The size is computed by the server. Nothing on the local disk is inspected.
            if (log.IsDebugEnabled)
            {
                log.Debug("personGetFoldSize: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakePersonGetFoldSize(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #region 标签相关


        /// <summary>
        /// 获取常用标签列表
        /// </summary>
        /// <returns></returns>
        public static ResultResponse LabelGetUsed()
        {
            // Parameterless. The label list comes back in the ResultResponse data.
            if (log.IsDebugEnabled)
            {
                log.Debug("labelGetUsed: ");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLabelGetUsed();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 添加标签
        /// </summary>
        /// <param name="name"></param>
        /// <param name="fileIds"></param>
        /// <returns></returns>
        public static ResultResponse LabelAdd(String name, String[] fileIds)
        {
            // A single label name is applied to the whole fileIds array in one request. With debug
            // logging enabled, fileIds must not be null.
            if (log.IsDebugEnabled)
            {
                log.Debug("labelAdd: name = " + name + " fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLabelAdd(name, fileIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion

        #region 最近访问相关

        /// <summary>
        /// 清空最近访问
        /// </summary>
        /// <returns></returns>
        public static ResultResponse LatestVisitClear()
        {
            // Takes no arguments. The reply is parsed the same way whether the list was empty or
            // not.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitClear:");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitClear();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除最近访问
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse LatestVisitDelete(String[] ids)
        {
            // Forwards the id array in one request. These ids are the ones LatestVisitGetDatas
            // hands out, and the builder does not treat them as file ids.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitDelete: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitDelete(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 记录打开
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isJump"></param>
        /// <param name="isView"></param>
        /// <returns></returns>
        public static ResultResponse LatestVisitCheckOpen(String id,Boolean isJump,Boolean isView)
        {
            // isJump and isView are forwarded as flags along with the id. Their effect is decided
            // by the request MakeLatestVisitCheckOpen builds. CollectionCheckOpen has the same
            // three-argument shape.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitCheckOpen: id = " + id + " isJump = " + isJump.ToString()+" isView = "+isView.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitCheckOpen(id, isJump,isView);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 最近访问重命名
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse LatestVisitReName(String newName, String id)
        {
            // Sends the new name and the id as a pair. The argument order matches
            // MakeLatestVisitReName: name first, then id.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitReName: newName = " + newName+" id = "+id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitReName(newName, id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除到回收站
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse LatestVisitDelToRecycle(String[] ids)
        {
            // Takes ids in a single array, like LatestVisitDelete, but builds a different request,
            // MakeLatestVisitDelToRecycle.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitDelToRecycle: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitDelToRecycle(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取最近访问列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public static ResultResponse LatestVisitGetDatas(int count, int page, string order, string asc)
        {
            // The builder is called with page before count, although this method takes count
            // first. Only page and count are logged; the sort arguments are not.
            if (log.IsDebugEnabled)
            {
                log.Debug("latestVisitGetDatas: page = " + page + " count = " + count);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLatestVisitGetDatas(page, count, order, asc);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 收藏
        /// <summary>
        /// 创建收藏
        /// </summary>
        /// <param name="fileIds"></param>
        /// <returns></returns>
        public static ResultResponse CollectionCreate(String[] fileIds)
        {
            // The fileIds array goes out in one request. With debug logging enabled it must not be
            // null.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionCreate: fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionCreate(fileIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }


        /// <summary>
        /// 获取收藏列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public static ResultResponse CollectionGetList(int count, int page, string order, string asc)
        {
            // The builder takes count, page, order and asc in the same order as this signature,
            // unlike LatestVisitGetDatas.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionGetList: count = " + count + " page = " + page+"order = "+order+"asc = "+asc);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionGetList(count, page, order, asc);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 取消收藏
        /// </summary>
        /// <param name="fileIds"></param>
        /// <returns></returns>
        public static ResultResponse CollectionCancel(String[] fileIds)
        {
            // Takes fileIds, whereas CollectionDeletes takes ids. The two build different
            // requests, so the id kinds must not be swapped.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionCancel: fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionCancel(fileIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除收藏
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse CollectionDeletes(String[] ids)
        {
            // Removes entries by the ids of the entries themselves. CollectionCancel works from
            // file ids instead.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionDeletes: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionDeletes(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 记录打开
        /// </summary>
        /// <param name="id"></param>
        /// <param name="isJump"></param>
        /// <param name="isView"></param>
        /// <returns></returns>
        public static ResultResponse CollectionCheckOpen(String id, Boolean isJump, Boolean isView)
        {
            // Same three-argument shape as LatestVisitCheckOpen, but built by
            // MakeCollectionCheckOpen.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionCheckOpen: id = " + id + " isJump = " + isJump.ToString() + " isView = " + isView.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionCheckOpen(id, isJump, isView);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 清空收藏
        /// </summary>
        /// <returns></returns>
        public static ResultResponse CollectionClear()
        {
            // Takes no arguments. The reply is returned as parsed, with no local state touched.
            if (log.IsDebugEnabled)
            {
                log.Debug("collectionClear: ");
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCollectionClear();
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion

        #region 快传相关
        /// <summary>
        /// 快传创建
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse QuickCreate(String fileId)
        {
            // Calling ToString on a string just returns it, but with debug logging enabled a null
            // fileId throws NullReferenceException here before any request is built.
            if (log.IsDebugEnabled)
            {
                log.Debug("quickCreate: fileId = " + fileId.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeQuickCreate(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 快传删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse QuickDelete(String[] ids)
        {
            // The whole id array goes in one request, and it must be non-null while debug logging
            // is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("quickDelete: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeQuickDelete(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取快传列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <returns></returns>
        public static ResultResponse QuickGetList(int count, int page, string order, string asc)
        {
            // The builder gets count, page, order and asc in this method's order.
            if (log.IsDebugEnabled)
            {
                log.Debug("quickGetList: count = " + count + " page = " + page + "order = " + order + "asc = " + asc);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeQuickGetList(count, page, order, asc);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 外链相关
        /// <summary>
        /// 创建外链
        /// </summary>
        /// <param name="per"></param>
        /// <param name="fileIds"></param>
        /// <param name="validTime"></param>
        /// <param name="password"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static ResultResponse LinkCreate(String per, String[] fileIds, DateTime validTime, String password, String content)
        {
            // password is passed to MakeLinkCreate as given and kept out of the log. Unlike the
            // login and password calls, it is not RSA-encrypted here. How validTime is put on the
            // wire is up to the builder.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkCreate: per = " + per + " fileIds = " + fileIds.ToString() + "validTime = " + validTime.ToString() + " content = " + content);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkCreate(per, fileIds, validTime, password, content);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除外链
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse LinkDelete(String[] ids)
        {
            // The id array is forwarded in one request. ids must be non-null while debug logging
            // is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkDelete: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkDelete(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取外链配置
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse LinkGetConfig(String id)
        {
            // With debug logging enabled, a null id throws at its ToString call. Otherwise the id
            // is forwarded unchanged.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkGetConfig: id = " + id.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkGetConfig(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取外链列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static ResultResponse LinkGetList(int count, int page, string order, string asc,string key)
        {
            // The builder gets count, page, order, asc and key in this method's order. key is
            // passed even when it is null or empty.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkGetList: count = " + count + "  page = " + page + " order = " + order + " asc = " + asc + " key = "+key);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkGetList(count, page, order, asc, key);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改外链
        /// </summary>
        /// <param name="id"></param>
        /// <param name="per"></param>
        /// <param name="validTime"></param>
        /// <param name="password"></param>
        /// <param name="content"></param>
        /// <returns></returns>
        public static ResultResponse LinkUpdate(string id, String per, DateTime validTime, String password, String content)
        {
            // The builder takes per before id, the reverse of this method's first two parameters.
            // As in LinkCreate, password is forwarded as given and not logged.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkUpdate: per = " + per + " id = " + id.ToString() + "validTime = " + validTime.ToString() + " content = " + content);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkUpdate(per, id, validTime, password, content);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 复制外链
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse LinkCopy(String id)
        {
            // Takes a single id. With debug logging on, a null id throws at its ToString call.
            if (log.IsDebugEnabled)
            {
                log.Debug("linkCopy: id = " + id.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeLinkCopy(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 搜索相关

        /// <summary>
        /// 搜索文件或者文件夹
        /// </summary>
        /// <param name="key"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="ownerType"></param>
        /// <param name="searchType"></param>
        /// <param name="moduleType"></param>
        /// <param name="parentId"></param>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ResultResponse SearcherFile(String key, String order, String asc, String ownerType, int searchType, int moduleType,
            String parentId, int page, int count)
        {
            // All nine arguments go to MakeSearcherFile in this signature's order. ownerType
            // travels as a string here, while searchType and moduleType are integers whose
            // meanings belong to the builder.
            if (log.IsDebugEnabled)
            {
                log.Debug("searcherFile: key = " + key + "order = " + order + "asc = " + asc + "ownerType = " + ownerType
                    + "searchType = " + searchType + "moduleType = " + moduleType + "parentId = "
                    + parentId + "page = " + page + "count = " + count);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSearcherFile(key,order,asc,ownerType,searchType,moduleType,parentId,page,count);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 共享相关


        /// <summary>
        /// 设置文件权限
        /// </summary>
        /// <param name="perViews"></param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareCreate(PerView[] perViews,string  fileId)
        {
            // Takes an array of PerView entries for one fileId. With debug logging enabled,
            // perViews must not be null because of the ToString call.
            if (log.IsDebugEnabled)
            {
                log.Debug("perView: fileId = " + fileId + " perViews = " + perViews.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareCreate(perViews, fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改文件权限
        /// </summary>
        /// <param name="perViews"></param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareSetPermission(PerView[] perViews, String fileId)
        {
            // Same inputs as ShareCreate, but built by MakeShareSetPermission, so the two must not
            // be swapped when editing call sites.
            if (log.IsDebugEnabled)
            {
                log.Debug("shareSetPermission: fileId = " + fileId + " perViews = " + perViews.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareSetPermission(perViews, fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 退出共享
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareExit(String fileId)
        {
            // Takes only the file id. No local state about the share is changed; the result is
            // whatever the server reports.
            if (log.IsDebugEnabled)
            {
                log.Debug("perView: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareExit(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取文件权限
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareGetFilePermissions(String fileId)
        {
            // Returns the permission entries as parsed JSON. These have the kind of content
            // ShareSetPermission sends back as PerView values.
            if (log.IsDebugEnabled)
            {
                log.Debug("shareGetFilePermissions: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareGetFilePermissions(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取我共享的文件列表
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <param name="isSync"></param>
        /// <param name="noFile"></param>
        /// <returns></returns>
        public static ResultResponse ShareGetMyList(string fileId, string order, string asc, int page, int count, Boolean isSync, bool noFile)
        {
            // The builder gets fileId, order, asc, page, count, isSync and noFile in this method's
            // own order, which puts page before count, unlike PersonGetFileList.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareGetMyList: fileId = " + fileId + " order = " + order + " asc = " + asc + " page = " + page + " count = " + count + " isSync = " + isSync + " noFile = " + noFile);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareGetMyList(fileId, order, asc, page, count, isSync, noFile);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取共享给我的文件列表
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <param name="isSync"></param>
        /// <param name="noFile"></param>
        /// <returns></returns>
        public static ResultResponse ShareGetOtherList(string parentId, string order, string asc, int page, int count, Boolean isSync, bool noFile)
        {
            // Mirrors ShareGetMyList, with parentId as the folder argument and
            // MakeShareGetOtherList as the builder.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareGetOtherList: parentId = " + parentId + " order = " + order + " asc = " + asc + " page = " + page + " count = " + count + " isSync = " + isSync + " noFile = " + noFile);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareGetOtherList(parentId, order, asc, page, count, isSync, noFile);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除（取消）共享
        /// </summary>
        /// <param name="fileIds"></param>
        /// <returns></returns>
        public static ResultResponse ShareDeleteShare(String[] fileIds)
        {
            // Sends one request for the whole array. fileIds must be non-null while debug logging
            // is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareDeleteShare: fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareDeleteShare(fileIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享创建在线
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="parentId"></param>
        /// <param name="office"></param>
        /// <returns></returns>
        public static ResultResponse ShareCreateFile(String fileName, String parentId, int office)
        {
            // The share counterpart of PersonCreateFile. office is forwarded unchanged.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareCreateFile: fileName = " + fileName + " parentId = " + parentId + " office = " + office);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareCreateFile(fileName, parentId,office);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享创建文件夹
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse ShareCreateFold(String parentId, String fileName, Boolean isSync)
        {
            // isSync goes to the builder but is not written to the log line.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareCreateFold: parentId = " + parentId + " fileName = " + fileName);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareCreateFold(parentId, fileName, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享文件秒传
        /// </summary>
        /// <param name="hashList"></param>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="size"></param>
        /// <param name="bSize"></param>
        /// <param name="token"></param>
        /// <param name="fctime"></param>
        /// <param name="fmtime"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse ShareFastUpload(String[] hashList, String parentId, String fileName, String size, String bSize, 
            String token, long fctime, long fmtime, Boolean isSync)
        {
            // FastUpload calls this for ownerType 2. size and bSize arrive already converted to
            // strings, with a null block size turned into an empty string.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareFastUpload: hash = " + hashList.ToString() + " parentId = " + parentId + " fileName = " + fileName + " size = " + size + " bSize = " + bSize + " token = "
                    + token + " fctime = " + fctime + " fmtime = " + fmtime);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareFastUpload(hashList, parentId, fileName, size, bSize, token, fctime, fmtime, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享复制文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse ShareCopyFile(String[] fileIds, String toId)
        {
            // The share form of copy: the array and toId go out in one request built by
            // MakeShareCopyFile.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareCopyFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareCopyFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享移动文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse ShareMoveFile(String[] fileIds, String toId)
        {
            // The share form of move. fileIds must be non-null while debug logging is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareMoveFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareMoveFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享删除文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse ShareDeleteFile(String[] fileIds, Boolean isSync)
        {
            // Sends the array together with isSync. Only the ids are logged.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareDeleteFile: fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareDeleteFile(fileIds, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享文件重命名
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="fileId"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse ShareReName(String newName, String fileId, Boolean isSync = false)
        {
            // isSync defaults to false, matching PersonReName, so two-argument calls build the
            // non-sync request.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareReName: newName = " + newName + " fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareReName(newName, fileId,isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 个展示文件版本信息
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareShowVersions(String fileId)
        {
            // Returns the share file's version list as parsed JSON.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareShowVersions: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareShowVersions(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享还原文件版本
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        public static ResultResponse ShowRestoreVersion(String fileId, String versionId)
        {
            // Sends fileId and versionId as a pair built by MakeShowRestoreVersion. Nothing here
            // checks that the version belongs to the file.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShowRestoreVersion: fileId = " + fileId + " versionId = " + versionId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShowRestoreVersion(fileId, versionId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取文件夹大小
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareGetFoldSize(String fileId)
        {
            // The size is computed by the server for a folder in the share area. The local disk is
            // not consulted.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareGetFoldSize: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareGetFoldSize(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享锁定文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareLockFile(String fileId)
        {
            // Locks a file by id. The lock is held by the server, and this method keeps no record
            // of it, so pairing it with ShareUnLockFile is the caller's job.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareLockFile: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareLockFile(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 共享解锁文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse ShareUnLockFile(String fileId)
        {
            // Releases a lock by id. It makes no local check that a lock was taken first.
            if (log.IsDebugEnabled)
            {
                log.Debug("ShareUnLockFile: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeShareUnLockFile(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region  群组
        /// <summary>
        /// 获取群组列表
        /// </summary>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static ResultResponse GroupGetList(int count, int page, string order, string asc, string name)
        {
            // The builder gets count, page, order, asc and name in this method's order. name is
            // passed even when empty.
            if (log.IsDebugEnabled)
            {
                log.Debug("GetPersonalFileList: count = " + count + " page = " + page + "order = " + order + "asc = " + asc + "name = " + name);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGroupGetList(count, page, order, asc, name);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 创建群组
        /// </summary>
        /// <param name="name"></param>
        /// <param name="userIds"></param>
        /// <returns></returns>
        public static ResultResponse GroupCreate(String name, String[] userIds)
        {
            // One request creates the group and sets its members from userIds. With debug logging
            // enabled, userIds must be non-null.
            if (log.IsDebugEnabled)
            {
                log.Debug("GroupCreate: userIds = " + userIds.ToString() + "name = " + name);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGroupCreate(name, userIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 查看所有群成员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse GroupGetAllUser(String id)
        {
            // Takes the group id and returns the member list as parsed JSON.
            if (log.IsDebugEnabled)
            {
                log.Debug("GroupGetAllUser: id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGroupGetAllUser(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改群
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="userIds"></param>
        /// <returns></returns>
        public static ResultResponse GroupUpdate(String id, String name, String[] userIds)
        {
            // The builder receives id, name and userIds in this order. The member array is sent
            // whole rather than as a difference from the current members.
            if (log.IsDebugEnabled)
            {
                log.Debug("GroupUpdate: userIds = " + userIds.ToString() + " name = " + name+" id = "+id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGroupUpdate(id, name, userIds);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除群组
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse GroupDelete(String[] ids)
        {
            // Deletes several groups in one request. ids must be non-null while debug logging is
            // on.
            if (log.IsDebugEnabled)
            {
                log.Debug("GroupDelete: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeGroupDelete(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 团队相关
        /// <summary>
        /// 创建团队
        /// </summary>
        /// <param name="name"></param>
        /// <param name="managerId"></param>
        /// <param name="volume"></param>
        /// <param name="createType"></param>
        /// <param name="departId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyCreate(String name, String managerId, String volume, int createType, string departId)
        {
            // volume is a string and createType an integer, both forwarded unchanged with name,
            // managerId and departId. No unit or range check is made on volume here.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyCreate: name = " + name + " managerId = " + managerId + " volume = " + volume + " createType = "+createType+ " departId = "+departId); ;
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyCreate(name, managerId,volume, createType,departId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取团队
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse CompanySingleLib(string id)
        {
            // Takes one id and returns the parsed reply from MakeCompanySingleLib.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanySingleLib: id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanySingleLib(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 设置文件权限
        /// </summary>
        /// <param name="perViews"></param>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanySetPermission(PerView[] perViews, String fileId)
        {
            // Same PerView-array shape as the share permission calls, but built by
            // MakeCompanySetPermission.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanySetPermission: fileId = " + fileId+" perViews = "+perViews.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanySetPermission(perViews, fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 修改团队
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="managerId"></param>
        /// <param name="volume"></param>
        /// <returns></returns>
        public static ResultResponse CompanyUpdate(string id, String name, String managerId, String volume) 
        {
            // The builder gets id, name, managerId and volume in this method's order.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyUpdate: name = " + name+ " managerId = "+managerId+ " volume = "+volume+" id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyUpdate(id, name, managerId, volume);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 删除团队
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static ResultResponse CompanyDelete(String id)
        {
            // Takes a single id, unlike GroupDelete, which takes an array.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyDelete: id = " + id);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyDelete(id);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取团队根目录以及团队权限
        /// </summary>
        /// <param name="needPermission"></param>
        /// <returns></returns>
        public static ResultResponse CompanyGetRoot(Boolean needPermission)
        {
            // needPermission is forwarded as a flag. Whether the reply includes permission data
            // depends on it.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyGetRoot: needPermission = " + needPermission.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyGetRoot(needPermission);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取文件权限
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyGetFilePermissions(String fileId)
        {
            // Returns the permission entries for one file in the company area as parsed JSON.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyGetFilePermissions: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyGetFilePermissions(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队文件快传
        /// </summary>
        /// <param name="hashList"></param>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="size"></param>
        /// <param name="bSize"></param>
        /// <param name="token"></param>
        /// <param name="fctime"></param>
        /// <param name="fmtime"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse CompanyFastUpload(String[] hashList, String parentId, String fileName, String size, String bSize, String token, long fctime,
            long fmtime, Boolean isSync)
        {
            // FastUpload calls this for ownerType 1. size and bSize arrive as strings, with a null
            // block size turned into an empty string.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyFastUpload: hash = " + hashList.ToString() + " parentId = " + parentId + " fileName = " + fileName + " size = " + size + " bSize = " + bSize + " token = "
                    + token + " fctime = " + fctime + " fmtime = " + fmtime);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyFastUpload(hashList, parentId, fileName, size, bSize, token, fctime, fmtime, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队创建文件夹
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse CompanyCreateFold(String parentId, String fileName, Boolean isSync)
        {
            // isSync goes to the builder but not into the log line.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyCreateFold: parentId = " + parentId + " fileName = " + fileName);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyCreateFold(parentId, fileName, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队创建文件
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="parentId"></param>
        /// <param name="office"></param>
        /// <returns></returns>
        public static ResultResponse CompanyCreateFile(String fileName, String parentId, int office)
        {
            // office is forwarded unchanged, as in the personal and share forms.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyCreateFile: fileName = " + fileName + " parentId = " + parentId + " office = " + office);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyCreateFile(fileName, parentId, office);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队文件重命名
        /// </summary>
        /// <param name="newName"></param>
        /// <param name="fileId"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse CompanyReName(String newName, String fileId, Boolean isSync)
        {
            // Here isSync has no default, unlike PersonReName and ShareReName, so every caller
            // must pass it.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyReName: newName = " + newName + " fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyReName(newName, fileId, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队展示文件版本信息
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyShowVersions(String fileId)
        {
            // Built by CloudBoxRequest.CompanyShowVersions, which has no Make prefix, unlike the
            // other builders used here.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyShowVersions: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.CompanyShowVersions(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队还原文件版本
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="versionId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyRestoreVersion(String fileId, String versionId)
        {
            // Sends fileId and versionId as a pair. Nothing here checks that the version belongs
            // to the file.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyRestoreVersion: fileId = " + fileId + " versionId = " + versionId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyRestoreVersion(fileId, versionId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队获取文件夹大小
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyGetFoldSize(String fileId)
        {
            // The size is computed by the server for a folder in the company area.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyGetFoldSize: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyGetFoldSize(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队锁定文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyLockFile(String fileId)
        {
            // The lock is held by the server. Pairing it with CompanyUnLockFile is left to the
            // caller.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyLockFile: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyLockFile(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队解锁文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyUnLockFile(String fileId)
        {
            // Releases a lock by id, with no local check that one was taken.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyUnLockFile: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyUnLockFile(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队复制文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyCopyFile(String[] fileIds, String toId)
        {
            // The array and toId go out in one request built by MakeCompanyCopyFile.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyCopyFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyCopyFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队移动文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="toId"></param>
        /// <returns></returns>
        public static ResultResponse CompanyMoveFile(String[] fileIds, String toId)
        {
            // One request for the whole array. fileIds must be non-null while debug logging is on.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyMoveFile: fileIds = " + fileIds.ToString() + " toId = " + toId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyMoveFile(fileIds, toId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 团队删除文件
        /// </summary>
        /// <param name="fileIds"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        public static ResultResponse CompanyDeleteFile(String[] fileIds, Boolean isSync)
        {
            // Sends the array together with isSync. Only the ids are logged.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyDeleteFile: fileIds = " + fileIds.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyDeleteFile(fileIds, isSync);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取文件列表
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="count"></param>
        /// <param name="page"></param>
        /// <param name="order"></param>
        /// <param name="asc"></param>
        /// <param name="isSync"></param>
        /// <param name="noFile"></param>
        /// <returns></returns>
        public static ResultResponse CompanyGetList(String fileId, int count, int page, string order, string asc, Boolean isSync, bool noFile)
        {
            // The builder receives fileId, order, asc, page, count, isSync and noFile, which
            // reorders this method's count, page, order, asc parameters. Keep that mapping in mind
            // when changing either side.
            if (log.IsDebugEnabled)
            {
                log.Debug("CompanyGetList: fileId = " + fileId + " order = " + order + " asc = " + asc + " page = " + page + " count = " + count + " isSync = " + isSync + " noFile = " + noFile);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCompanyGetList(fileId, order, asc, page, count, isSync, noFile);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 动态相关
        /// <summary>
        /// 获取动态列表
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="page"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static ResultResponse DynamicGetList(String fileId, int page, int count)
        {
            // fileId, page and count are forwarded in this order with no range checks.
            if (log.IsDebugEnabled)
            {
                log.Debug("DynamicGetList: fileId = " + fileId + " page = " + page + " count = "+count);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeDynamicGetList(fileId, page, count);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion

        #region 同步相关

        /// <summary>
        /// 获取同步列表
        /// </summary>
        /// <param name="machineId"></param>
        /// <returns></returns>
        public static ResultResponse SyncGetList(String machineId)
        {
            // machineId identifies the device whose sync entries are wanted. UploadFile gets the
            // same kind of value from CommonUtils.GetMachineId.
            if (log.IsDebugEnabled)
            {
                log.Debug("SyncGetList: machineId = " + machineId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSyncGetList(machineId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 获取同步文件信息
        /// </summary>
        /// <param name="fileId"></param>
        /// <returns></returns>
        public static ResultResponse SyncGetRootFile(String fileId)
        {
            // Takes one file id and returns the parsed reply.
            if (log.IsDebugEnabled)
            {
                log.Debug("SyncGetRootFile: fileId = " + fileId);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSyncGetRootFile(fileId);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 取消同步
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        public static ResultResponse SyncDeleteForIds(String[] ids)
        {

            // The id array goes out in one request. ids must be non-null while debug logging is
            // on.
            if (log.IsDebugEnabled)
            {
                log.Debug("SyncDeleteForIds: ids = " + ids.ToString());
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSyncDeleteForIds(ids);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 设置文件同步状态
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="ownerType"></param>
        /// <param name="machineId"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static ResultResponse SyncCreate(String fileId,String ownerType,String machineId,String path)
        {
            // fileId, ownerType, machineId and path are forwarded in this order. path is sent as
            // given, with no normalisation of separators.
            if (log.IsDebugEnabled)
            {
                log.Debug("SyncCreate: fileId = " + fileId.ToString()+" ownerType="+ownerType+" machineId="+machineId+" path="+path);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeSyncCreate(fileId, ownerType, machineId, path);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        #endregion

        #region 上传相关
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="ownerType"></param>
        /// <param name="filePath"></param>
        /// <param name="fileName"></param>
        /// <param name="parentId"></param>
        /// <param name="foldPath"></param>
        /// <param name="isSync"></param>
        /// <param name="bgw"></param>
        /// <returns></returns>
        public static ResultResponse UploadFile(int ownerType, string filePath, string fileName, string parentId, string foldPath, Boolean isSync = false,BackgroundWorker bgw = null)
        {
            // Chooses an upload strategy by file size. Files under SIZE_BIG_FILE are hashed whole
            // and handed to BreakPosUpload once. Larger files get their resume offset from
            // FileBreakPos, are hashed in 64 MiB blocks, and each block goes through
            // BreakPosUpload in turn. Failures come back as a result with success false, while
            // exceptions go to the caller.
            if (log.IsDebugEnabled)
            {
                log.Debug("UploadFile: filePath = " + filePath + " parentId = " + parentId + " foldPath = " + foldPath + " fileName = " + fileName);
            }
            // Declared outside the try so the finally block can close whichever stream was
            // assigned last. It stays null if the method fails before any stream is opened.
            FileStream fileStream = null;
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                // A missing local file throws ServerException instead of returning a failed
                // result. The catch below passes it on, so the caller sees an exception.
                if (!fileInfo.Exists)
                {
                    throw new ServerException("本地文件不存在");
                }
                // Both timestamps come from the original file, before any temporary copy is made,
                // so the server gets the user's file times and not the copy's.
                long fctime = CommonUtils.ConvertDateTimeToLong(fileInfo.CreationTime);
                long fmtime = CommonUtils.ConvertDateTimeToLong(fileInfo.LastWriteTime);
                long fileSize = fileInfo.Length;
                // bSize stays null on the whole-file path. FastUpload and BreakPosUpload turn a
                // null bSize into an empty string when they call ToString.
                long? bSize = null;
                String hash = "";
                long pos = 0;
                // The machine id is part of every upload token: alone for big files, and followed
                // by the file's MD5 for the rest.
                String machineId = CommonUtils.GetMachineId();
                // The name is taken from the original file before a possible temporary copy, so
                // the timestamped copy name never reaches the server.
                if (fileName == null)
                {
                    fileName = fileInfo.Name;
                }
                ResultResponse result = new ResultResponse();
                // A file that CommonUtils reports as opened is copied first, and all later hashing
                // and reading use the copy.
                if (CommonUtils.FileIsOpened(filePath))
                {
                    FileInfo tmpFileInfo = new FileInfo(filePath);
                    // The suffix is the current time down to four fractional-second digits, then
                    // .tmp, so names differ for copies made more than 0.1 ms apart.
                    String tmpName = DateTime.Now.ToString("yyyyMMddHHmmssffff") + ".tmp";
                    // Copies go into a per-user folder under DirectoryUtils.CLOUDBOX_TEMP, named
                    // after the current user's id, and the folder is created on first use.
                    String tmppath = Path.Combine(DirectoryUtils.CLOUDBOX_TEMP, RuntimeContext.GetContext().UserInfo.userId);
                    if (!Directory.Exists(tmppath))
                    {
                        Directory.CreateDirectory(tmppath);
                    }
                    // filePath now points at the copy, named as the original name followed by the
                    // timestamp and .tmp.
                    filePath = Path.Combine(tmppath, tmpFileInfo.Name + tmpName);
                    // CopyTo without the overwrite flag throws if the target exists, and the
                    // timestamp in the name is what keeps it unique.
                    tmpFileInfo.CopyTo(filePath);
                }
                // Files smaller than SIZE_BIG_FILE (2,147,483,648 bytes) take the whole-file path:
                // one MD5 over the entire file, pos 0 and bSize null. A file of exactly 2 GiB goes
                // down the block path in the else branch.
                if (SIZE_BIG_FILE > fileSize)
                {
                    hash = CommonUtils.GetMD5HashFromFile(filePath);
                    fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                    // The token combines the machine id with the content hash, so a later attempt
                    // to upload the same bytes from this machine produces the same token.
                    String token = machineId + hash;
                    result = BreakPosUpload(token, hash, ownerType, parentId, fileName, fileSize, bSize, fctime, fmtime, fileStream, foldPath, pos, isSync, bgw);
                    return result;
                }
                else
                {
                    // Big files use the bare machine id as the token, so FileBreakPos looks up the
                    // stored offset from parentId, fileName, ownerType and this value, with no
                    // content hash.
                    String token = machineId;
                    result = FileBreakPos(parentId, fileName, ownerType, token);
                    // On a successful lookup, data is parsed as the byte offset the server already
                    // holds and reported with progress code 2. If the lookup fails, pos stays 0
                    // and the upload starts from the first block.
                    if (result != null && result.success)
                    {
                        pos = long.Parse(result.data.ToString());
                        if (bgw != null)
                        {
                            bgw.ReportProgress(2, pos);
                        }
                    }
                    long p0 = 0;
                    int ret = 0;
                    long limit = 0;
                    // A stored offset beyond the end of the file means the local file no longer
                    // matches the partial upload. The lookup's result is returned with a message,
                    // and no data is sent.
                    if (pos > fileSize)
                    {
                        result.msg = "文件断点大于实际文件大小";
                        return result;
                    }
                    // The resume point is rounded down to a block boundary. For example, pos
                    // 157,286,400 (150 MiB) gives ret 2 and p0 134,217,728 (128 MiB).
                    if (pos > 0)
                    {
                        ret = (int)(pos / SIZE_BLOCK);
                        p0 = ret * SIZE_BLOCK;
                    }
                    // limit is the end offset of the current block. Continuing the example for a
                    // 3,221,225,472-byte file, 134,217,728 + 67,108,864 = 201,326,592. For the
                    // last block, fileSize - p0 is the smaller value, so limit equals fileSize.
                    limit = p0 + Math.Min(SIZE_BLOCK, fileSize - p0);
                    fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
					// Hashing starts at the block that contains the resume point, not at offset 0.
					fileStream.Seek(p0, SeekOrigin.Begin);
                    // BlockListCalculator is given the stream positioned at p0 and the block size.
                    // The strings it collects in blockLists are used below as block hashes, the
                    // first one for the block that begins at p0.
                    BlockListCalculator holder = new BlockListCalculator(fileStream, SIZE_BLOCK);
                    holder.Calculate();
                    List<String> blockLists = holder.blockLists;
                    // An empty list skips the upload and returns the break-position lookup result
                    // as it stands.
                    if (blockLists.Count > 0)
                    {
                        // Only a fresh upload (pos 0) tries the fast upload with every block hash
                        // and bSize null. If the server answers success, the file is finished
                        // without sending any bytes.
                        if (pos == 0)
                        {
                            String[] hashs = blockLists.ToArray();
                            result = FastUpload(ownerType, hashs, parentId, fileName, fileSize, null, token, fctime, fmtime, foldPath, isSync);
                            if (result != null && result.success)
                            {
                                return result;
                            }
                        }
                        // A new stream opened at offset 0 is handed to BreakPosUpload. fileStream
                        // now refers to it, so this is the one the finally block closes.
                        fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read);
                        // Each pass handles one block: its hash, the current pos as the resume
                        // point, and limit (the block's end offset) passed as bSize.
                        foreach (String _hash in blockLists)
                        {
                            result = BreakPosUpload(token, _hash, ownerType, parentId, fileName, fileSize, limit, fctime, fmtime, fileStream, foldPath, pos, isSync, bgw);
                            // success from BreakPosUpload means the server considers the whole
                            // file complete, so the remaining blocks are skipped.
                            if (result.success)
                            {
                                return result;
                            }
                            else if ("上传已中断".Equals(result.msg))
                            {
                                // This message is the one BreakPosUpload sets when the worker asks
                                // to cancel. Returning at once leaves the server-side offset in
                                // place for a later resume.
                                return result;
                            }
                            else
                            {
                                // Without an offset in data there is no way to tell where the
                                // server stands, so the loop stops and the last result is
                                // returned.
                                if (result.data == null)
                                {
                                    break;
                                }
                                // The server's offset must equal the block end for the next block
                                // to start. After the block ending at 201,326,592, pos and p0
                                // become 201,326,592 and limit becomes 268,435,456, or fileSize if
                                // that is nearer. Any other offset ends the loop.
                                long respPos = Convert.ToInt64(result.data);
                                if (respPos != limit)
                                {
                                    break;
                                }
                                else
                                {
                                    pos = respPos;
                                    p0 = respPos;
                                    limit = p0 + Math.Min(SIZE_BLOCK, fileSize - p0);
                                }
                            }
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                ex.ToString();
                // Every exception, including the missing-file ServerException, goes on to the
                // caller. On the way out only the stream close in finally runs.
                throw ex;
            }
            finally
            {
                // Closes only the stream currently held in fileStream.
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
        }

        /// <summary>
        /// 断点上传
        /// </summary>
        /// <param name="token"></param>
        /// <param name="hash"></param>
        /// <param name="ownerType"></param>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="fileSize"></param>
        /// <param name="bSize"></param>
        /// <param name="fctime"></param>
        /// <param name="fmtime"></param>
        /// <param name="fileStream"></param>
        /// <param name="foldPath"></param>
        /// <param name="pos"></param>
        /// <param name="isSync"></param>
        /// <param name="bgw"></param>
        /// <returns></returns>
        private static ResultResponse BreakPosUpload(String token, String hash, int ownerType, String parentId,
            String fileName, long fileSize, long? bSize, long fctime, long fmtime, FileStream fileStream, String foldPath, long pos, Boolean isSync, BackgroundWorker bgw = null)
        {
            // Uploads one unit (a whole small file, or one 64 MiB block of a big file). It first
            // tries a hash-only fast upload, then sends data: a single request for files up to 4
            // MiB, otherwise 4 MiB pieces starting at the server's offset. Returned results carry
            // either success, a server offset in data, or a failure message.
            ResultResponse result = new ResultResponse();
            String[] hashs = new String[] { hash };

            // For whole files, hash is the file MD5 and bSize is null. For a block of a big file,
            // hash is that block's value and bSize its end offset, as passed by UploadFile.
            result = FastUpload(ownerType, hashs, parentId, fileName, fileSize, bSize, token, fctime, fmtime, foldPath, isSync);
            if (result != null)
            {
                if (result.success)
                {
                    // SecondTransfer marks a result where the server accepted the file by hash
                    // alone and no bytes were sent.
                    result.resultType = ResultTypeEnum.SecondTransfer;
                    return result;
                }
                else
                {
                    // A failed fast upload can still report a positive offset in data. It is
                    // returned unchanged, and UploadFile's block loop compares it with the block
                    // end to decide whether to go on.
                    if (result.data != null)
                    {
                        long pos0 = Convert.ToInt64(result.data);
                        if (pos0 > 0)
                        {
                            return result;
                        }
                    }
                }
            }
            // Files of at most 4,194,304 bytes go in a single request covering pos to fileSize.
            // For example, a 3,000,000-byte file is sent as one range ending at 3,000,000.
            if (fileSize <= SIZE_BREAK_BLOCK)
            {
                HttpWebResponse response = CloudBoxRequest.UploadFile(fileName, parentId, foldPath,
                            fileSize.ToString(), pos, fileSize, hash, token, bSize.ToString(), fctime, fmtime, fileStream, ownerType, isSync);
        
                // The request object is built inside CloudBoxRequest.UploadFile, so null is passed
                // where the other calls pass their request.
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, null);

                if (bgw != null)
                {
                    // The whole file size is reported once with progress code 1 after the single
                    // request passes the status check.
                    bgw.ReportProgress(1, fileSize);
                }
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
            else
            {
                // If no offset was supplied, FileBreakPos is asked for one. On the whole-file path
                // the token contains the MD5, so an earlier partial upload of the same content
                // from this machine yields its stored offset, reported with progress code 2.
                if (pos == 0)
                {
                    result = FileBreakPos(parentId, fileName, ownerType, token);
                    if (result != null && result.success)
                    {
                        pos = long.Parse(result.data.ToString());
                        if (bgw != null)
                        {
                            bgw.ReportProgress(2, pos);
                        }
                    }
                }
                //大文件bSize不变
                long oldbsize = fileSize;
                // For big files, oldbsize becomes the block's end offset and bSize the length of
                // the current piece. For example, with block end 201,326,592 and pos 157,286,400,
                // bSize is min(4,194,304, 44,040,192) = 4,194,304. The cast needs a non-null
                // bSize, which UploadFile's block path supplies.
                if (SIZE_BIG_FILE <= fileSize)
                {//大文件 不变
                    oldbsize = (long)bSize;
                    bSize = Math.Min(SIZE_BREAK_BLOCK, oldbsize - pos);
                }
                //文件大于分块大小 上传分块大小
                long size = Math.Min(SIZE_BREAK_BLOCK, oldbsize - pos);
                // fpos is the end offset of the piece to send. For a 10,000,000-byte file starting
                // at 0, the pieces end at 4,194,304, then 8,388,608, then 10,000,000, the last one
                // being 1,611,392 bytes long.
                long fpos = pos + size;
                //预计大小大于文件真实大小 截取
                if (fpos > oldbsize)
                {
                    // Clamps the end offset to oldbsize, so a piece never reaches past the end of
                    // the file or the end of the block.
                    fpos = oldbsize;
                }
                // Repeats until a return or break. The offset checks inside decide when to stop,
                // not this condition alone.
                while (fpos <= oldbsize)
                {
                    // Cancellation is checked before each piece, so a stop request takes effect
                    // between pieces and never in the middle of one. The message set here is the
                    // one UploadFile looks for.
                    if (bgw != null && bgw.CancellationPending)
                    {
                        result.msg = "上传已中断";
                        result.success = false;
                        return result;
                    }
                    // Sends the range pos to fpos. The declared total size goes as a string, and
                    // bSize as a string too, with null giving an empty string. How the shared
                    // stream is read for the range is up to CloudBoxRequest.UploadFile.
                    HttpWebResponse response = CloudBoxRequest.UploadFile(fileName, parentId, foldPath,
                        fileSize.ToString(), pos, fpos, hash, token, bSize.ToString(), fctime, fmtime, fileStream, ownerType, isSync);

                    NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, null);

                    result = NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
                    // success means the server considers the file complete, so the loop ends with
                    // that result.
                    if (result.success)
                    {
                        return result;
                    }
                    object _data = result.data;
                    if (_data != null)
                    {
                        // On a failure the server reports the offset it now holds, and that value
                        // decides what happens next.
                        long _file_pos = Convert.ToInt64(_data);
                        // This is checked before the pos + size match. When the final piece lands,
                        // the offset equals both, and returning here stops an empty piece from
                        // being sent. For a big-file block, this offset is the block end that
                        // UploadFile's loop expects.
                        if (_file_pos == oldbsize)
                        {
                            return result;
                        }
                        // The offset matches the end of the piece just sent, so the next piece
                        // starts there and its length and end are recomputed against oldbsize.
                        if (_file_pos == pos + size)
                        {
                            
                            pos = _file_pos;
                            //大文件bSize不变
                            if (SIZE_BIG_FILE <= fileSize)
                            {//大文件 不变
                                // For big files bSize follows the piece length. For example, with
                                // 2,000,000 bytes left in the block, bSize becomes 2,000,000.
                                bSize = Math.Min(SIZE_BREAK_BLOCK, oldbsize - pos);
                            }
                            size = Math.Min(SIZE_BREAK_BLOCK, oldbsize - pos);
                            fpos = pos + size;
                            // Progress is reported with code 1 and a byte count.
                            if (bgw != null)
                            {
                                bgw.ReportProgress(1, size);
                            }
                        }
                        else
                        {
                            // Any other offset means the server and client disagree about the
                            // position. The server's message is kept if there is one; otherwise a
                            // piece-transfer error message is filled in.
                            if (string.IsNullOrEmpty(result.msg))
                            {
                                result.msg = "分块传输错误";
                            }
                            return result;
                        }
                    }
                    else
                    {
                        // A failure without an offset cannot be resumed, so the loop ends and the
                        // generic failure below is returned.
                        break;
                    }
                }
            }

            // Reached after a break. The result is the last one received, or the fast-upload
            // result if no piece was sent, with its message replaced by the block-upload failure
            // text.
            result.msg = "分块上传失败";
            return result;
        }

        /// <summary>
        /// 获取文件断点信息
        /// </summary>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="ownerType"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static ResultResponse FileBreakPos(String parentId, String fileName, int ownerType, String token)
        {
            // Looks up how many bytes of an interrupted upload the server already holds.
            // UploadFile and BreakPosUpload parse data as that offset when success is true.
            if (log.IsDebugEnabled)
            {
                log.Debug("FileBreakPos: parentId = " + parentId + " fileName = " + fileName+" token = "+token);
            }
            // ownerType 2 goes out as 0, so share uploads query the break position with the
            // personal owner type. 0 and 1 pass through as they are.
            if (2 == ownerType)
            {
                ownerType = 0;
            }
            CloudBoxRequest request = CloudBoxRequest.MakeFileBreakPos(parentId, fileName,ownerType,token);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }

        /// <summary>
        /// 按hash秒传
        /// </summary>
        /// <param name="ownerType"></param>
        /// <param name="hashList"></param>
        /// <param name="parentId"></param>
        /// <param name="fileName"></param>
        /// <param name="fileSize"></param>
        /// <param name="bSize"></param>
        /// <param name="token"></param>
        /// <param name="fctime"></param>
        /// <param name="fmtime"></param>
        /// <param name="foldPath"></param>
        /// <param name="isSync"></param>
        /// <returns></returns>
        private static ResultResponse FastUpload(int ownerType, String[] hashList, String parentId,
            String fileName, long fileSize, long? bSize, String token, long fctime, long fmtime, String foldPath, Boolean isSync)
        {
            // Turns an owner type into the matching fast-upload call: 0 for PersonFastUpload, 1
            // for CompanyFastUpload, 2 for ShareFastUpload. Any other value returns the empty
            // ResultResponse created here without sending a request.
            ResultResponse result = new ResultResponse();
            // A non-empty foldPath is joined to the name with '/'. For example, foldPath docs/2
            // and fileName a.txt give docs/2/a.txt, which is the name the server receives.
            if (!String.IsNullOrEmpty(foldPath))
            {
                fileName = foldPath + "/" + fileName;
            }
            if (ownerType == 0)
            {
                // fileSize and bSize become strings here. A null bSize turns into an empty string,
                // which is how the whole-file path sends "no block size".
                result = PersonFastUpload(hashList, parentId, fileName, fileSize.ToString(), bSize.ToString(), token, fctime, fmtime, isSync);
            }
            else if (1 == ownerType)
            {
                result = CompanyFastUpload(hashList, parentId, fileName, fileSize.ToString(), bSize.ToString(), token, fctime, fmtime, isSync);
            }
            else if (2 == ownerType)
            {
                result = ShareFastUpload(hashList, parentId, fileName, fileSize.ToString(), bSize.ToString(), token, fctime, fmtime, isSync);
            }
            return result;
        }
        #endregion
        #region 下载相关

        /// <summary>
        /// 下载文件
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="id"></param>
        /// <param name="ownerType"></param>
        /// <param name="savePath"></param>
        /// <param name="token"></param>
        /// <param name="totalSize"></param>
        /// <param name="versionType"></param>
        /// <param name="isView"></param>
        /// <param name="isSync"></param>
        /// <param name="bgw"></param>
        /// <returns></returns>
        public static ResultResponse DownLoadFile(String fileId, String id, int ownerType, String savePath, String token,
            long totalSize, int versionType, Boolean isView, Boolean isSync, BackgroundWorker bgw = null)
        {
            // Downloads into a temporary file named savePath followed by the token, asking for at
            // most 4 MiB per request and appending each block. An existing temp file is resumed
            // from its length. When the loop ends, the temp file is checked against the expected
            // size and, if given, the server's MD5, then moved to savePath. Errors come back in
            // result.msg rather than as exceptions.
            if (log.IsDebugEnabled)
            {
                log.Debug("DownLoadFile: ownerType = " + ownerType + " savePath = " + savePath + "totalSize = " + totalSize+ "fileId = "+ fileId+" token = "+token+" id = "+id);
            }
            ResultResponse result = new ResultResponse();


            try
            {
                FileInfo tmpFile = null;
                String hash = null;

                Int64 file_ctime = 0;
                Int64 file_mtime = 0;
                // savePath, token and fileId must all be non-empty, or the method returns a
                // parameter-error result without touching the disk.
                if (string.IsNullOrEmpty(savePath) || string.IsNullOrEmpty(token) || string.IsNullOrEmpty(fileId))
                {
                    result.msg = "参数错误";
                    return result;
                }
                if (string.IsNullOrEmpty(token))
                {
                    result.msg = "文件token不能为空";
                    return result;
                }
				
                // In sync mode, a local file at savePath that is currently open blocks the
                // download, because it would have to be replaced at the end.
                if (isSync)
                {
                    FileInfo _file = new FileInfo(savePath);
                    if (_file.Exists&&CommonUtils.FileIsOpened(savePath))
                    {
                        result.msg = "本地有同一文件被打开";
                        return result;
                    }
                    // Sync downloads add .tmp to the token, so their temp name differs from a
                    // non-sync download of the same file.
                    token += ".tmp";
                }
                // skip is the number of bytes already on disk, and also the offset of the next
                // range to request.
                long skip = 0;
				// 260 characters is the classic Windows MAX_PATH limit. The check uses the full
				// temp name, so a 250-character savePath plus a 20-character token is refused.
				if ((savePath+token).Length<260)
				{					
					// The temp file sits next to the target, with the token appended to its name.
					// If one survives from an interrupted run, its length becomes skip and is
					// reported with progress code 2.
					tmpFile = new FileInfo(savePath+token);
					if (tmpFile.Exists)
					{
					    skip = tmpFile.Length;
					    if (bgw != null)
					    {
					    	bgw.ReportProgress(2, skip);
					    }
					}
				} else {
					result.msg = "文件保存名字或路径太长";
					return result;									
				}
                // The target folder is created if it is missing, because the temp file is written
                // into it.
                DirectoryInfo dir = Directory.GetParent(savePath);
                if (!dir.Exists)
                {
                    dir.Create();
                }
                // The first range is up to 4 MiB from skip. For a 10,485,760-byte file with
                // 5,000,000 bytes on disk, limit is min(4,194,304, 5,485,760) = 4,194,304.
                long limit = Math.Min(SIZE_BREAK_BLOCK, totalSize - skip);
                // The totalSize == 0 clause lets an empty file make one request, and the break
                // further down ends the loop after it.
                while (totalSize > skip || totalSize == 0)
                {
                    // Each request asks for limit bytes starting at skip, so the server sends one
                    // block per pass.
                    CloudBoxRequest request = CloudBoxRequest.sendDownLoad(id, fileId, ownerType, skip, versionType, isView, limit, isSync);
                    // The stopwatch throttles progress reports to about one per second.
                    Stopwatch sw = new Stopwatch();
                    sw.Start();
                    Int64 performanceCounter = 0;
                    using (HttpWebResponse response = NetManager.SendHttpRequest(request))
                    {
                        NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                        // A JSON body means the server sent a result object instead of file bytes,
                        // and that object is returned as the method's result.
                        if (NetManager.checkJson(response))
                        {
                            return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
                        }
                        // Each reply repeats the file's size, times and hash in headers. The last
                        // values read are used for the final check and for the file times.
                        Int64 sizee = CommonUtils.ObjToInt64(response.GetResponseHeader("fileSize"));
                        file_ctime = CommonUtils.ObjToInt64(response.GetResponseHeader("fctime"));
                        file_mtime = CommonUtils.ObjToInt64(response.GetResponseHeader("fmtime"));
                        hash = CommonUtils.ObjToString(response.GetResponseHeader("hash"));
                        // A size header that differs from the size the caller expects means the
                        // server-side file has changed. In sync mode the partial temp file is
                        // deleted, and a message asks for a fresh download.
                        if (sizee != totalSize)
                        {
                            if (isSync)
                            {
                                tmpFile.Delete();
                            }
                            result.msg = "当前请求文件大小与服务器不一致，请重新下载";
                            return result;
                        }
                        Stream stream = null;
                        FileStream fs = null;
                        // Set only when a block has the wrong length. The finally block then
                        // deletes the temp file after both streams are closed.
                        bool isDelException = false;
                        try
                        {
                            // Append mode writes each block after the bytes already in the temp
                            // file, which is what makes resuming work.
                            fs = new FileStream(savePath + token, FileMode.Append, FileAccess.Write);
                            stream = response.GetResponseStream();
                            // Reads through a 4,096-byte buffer. p counts this block's bytes, and
                            // performanceCounter counts bytes since the last progress report.
                            byte[] b = new byte[4096];
                            int h = 0;
                            int p = 0;
                            while ((h = stream.Read(b, 0, b.Length)) > 0)
                            {
                                // A pause returns at once. The finally block closes the streams
                                // and keeps the temp file, so a later call resumes from its
                                // length.
                                if (bgw != null && bgw.CancellationPending)
                                {
                                    result.msg = "下载已暂停";
                                    result.success = false;
                                    return result;
                                }
                                p += h;
                                fs.Write(b, 0, h);
                                performanceCounter += h;
                                // Bytes are reported with code 1 at most once per second, and the
                                // counter and stopwatch restart after each report.
                                if (sw.ElapsedMilliseconds >= 1000)
                                {
                                    if (bgw != null)
                                    {
                                        bgw.ReportProgress(1, performanceCounter);
                                    }
                                    performanceCounter = 0;
                                    sw.Reset();
                                    sw.Start();
                                }
                            }
                            // What the block read since the last report is reported when it ends.
                            if (bgw != null)
                            {
                                bgw.ReportProgress(1, performanceCounter);
                            }
                            // A block must be exactly the length requested: 4,194,304 for a full
                            // block, the remainder for the last one, and 0 for an empty file.
                            // Anything else marks the temp file for deletion, so the next attempt
                            // starts from zero.
                            if (p != limit)
                            {
                                isDelException = true;
                                result.msg = "文件块大小不一致，请重新下载";
                                return result;
                            }
                            // Moves to the next range. For a 10,485,760-byte file, skip goes 0,
                            // 4,194,304, 8,388,608, 10,485,760, and the last limit is 2,097,152.
                            skip += p;
                            limit = Math.Min(SIZE_BREAK_BLOCK, totalSize - skip);
                            // For an empty file, the single request has been handled, so the loop
                            // stops here.
                            if (totalSize == 0)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The exception is logged and thrown again. The outer catch turns it
                            // into result.msg after finally has closed the streams.
                            log.Info(ex.Message, ex);
                            throw ex;
                        }
                        finally
                        {
                            if (stream != null)
                            {
                                stream.Close();
                            }
                            if (fs != null)
                            {
                                fs.Close();
                            }
                            if (isDelException)
                            {
                                tmpFile.Delete();
                            }
                        }

                    }
                }

                // Confirms the finished temp file before it replaces anything at savePath.
                bool isCompleted = false;
                // A FileInfo keeps the state it read earlier, so a fresh instance is created to
                // see the final length after the appends.
                tmpFile = new FileInfo(tmpFile.FullName);
                // When the server sent a hash, both the length and the MD5 must match. Without a
                // hash, a length match is enough.
                if (!String.IsNullOrEmpty(hash))
                {
                    String tmphash = CommonUtils.GetMD5HashFromFile(tmpFile.FullName);
                    if (totalSize == tmpFile.Length && tmphash.Equals(hash))
                    {
                        isCompleted = true;
                    }
                }
                else
                {
                    if (totalSize == tmpFile.Length)
                    {
                        isCompleted = true;
                    }
                }
                if (isCompleted)
                {
                    // Sync mode replaces the target: delete any existing file, move the temp file
                    // into place, then apply the server's creation and modification times.
                    if (isSync)
                    {
                        try
                        {
                            // If the delete fails, for example because another process holds the
                            // file, the temp file is removed too and a message is returned.
                            if (File.Exists(savePath))
                            {
                                File.Delete(savePath);
                            }
                        }
                        catch (Exception)
                        {
                            result.msg = "无法删除文件，可能源文件已被打开";
                            tmpFile.Delete();
                            return result;
                        }
                        tmpFile.MoveTo(savePath);
                        FileInfo tmpSaveFile = new FileInfo(savePath);
                        // A time is applied only when its header parsed to a positive value.
                        // Otherwise the times the move produced are kept.
                        if (file_ctime > 0)
                        {
                            tmpSaveFile.CreationTime = CommonUtils.ConvertLongToDateTime(file_ctime);
                        }
                        if (file_mtime > 0)
                        {
                            tmpSaveFile.LastWriteTime = CommonUtils.ConvertLongToDateTime(file_mtime);
                        }
                    }
                    else
                    {
                        // Non-sync downloads hand the move to CommonUtils.reNameMoveTo, and
                        // result.data holds whatever it returns.
                        result.data = CommonUtils.reNameMoveTo(tmpFile, savePath, null, null);
                    }
                    result.success = true;
                    return result;
                }
                // A size or hash mismatch ends as a download failure. The temp file is deleted
                // only in sync mode.
                result.msg = "下载失败";
                if (isSync)
                {
                    tmpFile.Delete();
                }
            }
            catch (Exception ex)
            {
                // Every exception, including those thrown again from the block loop, ends up here
                // as result.msg, so this method reports failures without throwing.
                result.msg = ex.Message;
                log.Info(ex.Message, ex);
            }
            return result;
        }


        /// <summary>
        /// 校验文件是否可以打开
        /// </summary>
        /// <param name="fileId"></param>
        /// <param name="parentIds"></param>
        /// <param name="ownerType"></param>
        /// <returns></returns>
        public static ResultResponse CheckOpenFile(String fileId, String parentIds, String ownerType)
        {
            // fileId, parentIds and ownerType are forwarded as strings. parentIds is a single
            // string, and its format is up to the request builder.
            if (log.IsDebugEnabled)
            {
                log.Debug("CheckOpenFile: fileId = " + fileId + " parentIds=" + parentIds + " ownerType=" + ownerType);
            }
            CloudBoxRequest request = CloudBoxRequest.MakeCheckOpenFile(fileId, parentIds, ownerType);
            using (HttpWebResponse response = NetManager.SendHttpRequest(request))
            {
                NetManager.ConfirmStatusCode(HttpStatusCode.OK, response.StatusCode, request);
                return NetManager.RetrieveJsonObjectFromResponse<ResultResponse>(response);
            }
        }
        #endregion
        /// <summary>
        /// Shared by every method above to check IsDebugEnabled and write their entries, and by
        /// DownLoadFile for its Info messages on failures.
        /// </summary>
        private static ILog log = LogManager.GetLogger(typeof(RequestHelper));

    }
}
