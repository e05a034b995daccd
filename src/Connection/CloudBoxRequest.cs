/*
 * Builds descriptions of HTTP calls to one fixed base address, mostly as form POSTs. Each static
 * factory fills a string dictionary with fields and passes it to ConfigDefaultPostRequest, which
 * sets POST and turns the pairs into a URL-encoded UTF-8 body. A few factories use
 * ConfigJsonPostRequest instead, which sends a serialized object as a JSON body. One listing
 * factory builds a GET whose fields go in the query string through ConstructRequestBase and
 * ConstructURLParameters. The constructor is private and every field is private with get-only
 * properties, so only this class's factories fill a request. UploadFile instead hands its fields
 * and a file stream to NetManager and returns the response, and GetUserImageStr returns a finished
 * URL string.
 */
using CloudBox.Context;
using CloudBox.Helpers;
using CloudBox.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Web;
using log4net;
namespace CloudBox.Connection
{
	public class CloudBoxRequest
	{
		/// <summary>
		/// MakeLoginRequest sends this constant as the "_token_" field. The upload and
		/// break-position builders take a parameter also named token, which hides this constant
		/// inside them, so their "token" field is the caller's value.
		/// </summary>
		private const string token = "YOUR_API_TOKEN";
		/// <summary>
		/// ConfigJsonPostRequest and ConfigDefaultPostRequest write their own copies of these
		/// literal strings rather than reading these constants, so editing a constant alone does
		/// not change what requests carry.
		/// </summary>
		public const string CONTENT_TYPE_JSON = "application/json; charset=UTF-8";
		public const string CONTENT_TYPE_UTF8_PLAIN_TEXT = "text/plain; charset=UTF-8";
		public const string CONTENT_TYPE_POST_DEFAULT = "application/x-www-form-urlencoded; charset=UTF-8";
		/// <summary>
		/// These DEFAULT constants equal the starting values of readWriteTimeOut and timeout below.
		/// Those fields are initialized with their own literals, not with these constants, so a
		/// change has to be made in both places.
		/// </summary>
		private const int DEFAULT_RWTIMEOUT = 300000;
		private const int DEFAULT_TIMEOUT = 120000;
		private static readonly ILog log = LogManager.GetLogger(typeof(CloudBoxRequest));
		private string acceptEncoding;
		private string authorizationHeader;
		private string cookies;
		private string contentEncoding;
		private string contentType;
		private string method;
		private string url;
		/// <summary>
		/// Request body bytes. Both Config methods set it, and the GET from MakeGetPersonalFileList
		/// leaves it null. ContentLength reads this length before it looks at any stream.
		/// </summary>
		private byte[] entity;
		private Stream openedStream;
		private long bytesInStream;
		/// <summary>
		/// No member of this class writes either timeout field after initialization, so
		/// ReadWriteTimeOut and Timeout report these starting values on every request.
		/// </summary>
		private int readWriteTimeOut = 300000;
		private int timeout = 120000;
		/// <summary>
		/// These properties expose the private fields read-only. Callers can inspect a finished
		/// request but cannot change it; only the static builders in this class assign the fields.
		/// </summary>
		public string AcceptEncoding
		{
			get
			{
				return this.acceptEncoding;
			}
		}
		public string AuthorizationHeader
		{
			get
			{
				return this.authorizationHeader;
			}
		}
		public long BytesInStream
		{
			get
			{
				return this.bytesInStream;
			}
		}
		public string ContentEncoding
		{
			get
			{
				return this.contentEncoding;
			}
		}
		/// <summary>
		/// Chooses the body size in a fixed order: the entity length if a byte body exists, then
		/// bytesInStream when a stream is attached, otherwise 0. For example, a 14-byte form body
		/// reports 14 whatever the stream fields hold, and the GET from MakeGetPersonalFileList,
		/// with no entity, reports 0 unless a stream is set.
		/// </summary>
		public long ContentLength
		{
			get
			{
				if (this.entity != null)
				{
					return (long)this.entity.Length;
				}
				if (this.openedStream != null)
				{
					return this.bytesInStream;
				}
				return 0L;
			}
		}
		public string ContentType
		{
			get
			{
				return this.contentType;
			}
		}
		public byte[] Entity
		{
			get
			{
				return this.entity;
			}
		}
		public string Method
		{
			get
			{
				return this.method;
			}
		}
		public Stream OpenedStream
		{
			get
			{
				return this.openedStream;
			}
		}
		public int ReadWriteTimeOut
		{
			get
			{
				return this.readWriteTimeOut;
			}
		}
		public int Timeout
		{
			get
			{
				return this.timeout;
			}
		}
		public string URL
		{
			get
			{
				return this.url;
			}
		}
		public string Cookies
		{
			get
			{
				return this.cookies;
			}
		}
		/// <summary>
		/// Private, so every instance comes from a static builder here, which fills the fields
		/// before returning it.
		/// </summary>
		private CloudBoxRequest()
		{
		}
		/// <summary>
		/// Turns the request into a JSON POST. The object goes through JsonUtils.SerializeObject,
		/// and the resulting text becomes the UTF-8 entity. The category is appended to the base
		/// address unchanged, so a query string it carries, such as "/share/create?fId=9", is sent
		/// exactly as the caller built it, without URL encoding.
		/// </summary>
		private static void ConfigJsonPostRequest(CloudBoxRequest request, string category, object jsonObject)
		{
			request.method = "POST";
			request.contentType = "application/json; charset=UTF-8";
			// If serialization throws, the exception leaves the calling factory, so a partly
			// filled request is never returned.
			string s = JsonUtils.SerializeObject(jsonObject);
			request.entity = StringUtils.StringToUTF8Bytes(s);
			request.url = "http://box.example/cloudbox" + category;
		}
		/// <summary>
		/// Turns the request into a form POST. The URL is the base address plus category with no
		/// query string, and every field travels in the body from ConstructPostURLParameters. For
		/// example, {"id": "7"} with "/user/mread" gives the body "?_=&amp;id=7" sent to base +
		/// "/user/mread".
		/// </summary>
		private static void ConfigDefaultPostRequest(CloudBoxRequest request, string category, Dictionary<string, string> urlArguments)
		{
			request.method = "POST";
			request.contentType = "application/x-www-form-urlencoded; charset=UTF-8";
			string str = "";
			// This guard keeps str as "" for a null or empty dictionary.
			// ConstructPostURLParameters returns null for such input, so the check keeps null away
			// from the byte conversion.
			if (urlArguments != null && urlArguments.Keys.Count > 0)
			{
				str = CloudBoxRequest.ConstructPostURLParameters(urlArguments);
			}
			request.url = "http://box.example/cloudbox" + category;
			request.entity = StringUtils.StringToUTF8Bytes(str);
		}
		/// <summary>
		/// This overload fixes the base address. MakeGetPersonalFileList calls it and copies only
		/// the url from the returned object.
		/// </summary>
		private static CloudBoxRequest ConstructRequestBase(string category, Dictionary<string, string> urlArguments)
		{
			return CloudBoxRequest.ConstructRequestBase("http://box.example/cloudbox", category, urlArguments);
		}
		/// <summary>
		/// Builds a bare request whose url is baseUrl + category + query string. Method, content
		/// type and body stay unset. For example, "/file/get/42" with {"page": "1"} gives base +
		/// "/file/get/42?page=1". A null or empty dictionary leaves the url with no "?".
		/// </summary>
		private static CloudBoxRequest ConstructRequestBase(string baseUrl, string category, Dictionary<string, string> urlArguments)
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			string str = "";
			if (urlArguments != null && urlArguments.Keys.Count > 0)
			{
				str = CloudBoxRequest.ConstructURLParameters(urlArguments);
			}
			cloudBoxRequest.url = baseUrl + category + str;
			return cloudBoxRequest;
		}
		/// <summary>
		/// Encodes each key and value with HttpUtility.UrlEncode in UTF-8 and writes
		/// "key=value&amp;" for each pair, then drops the last character. For example, {"id": "a
		/// b", "n": "1"} becomes "?id=a+b&amp;n=1", because UrlEncode writes a space as "+". Pairs
		/// follow the order in which the Dictionary enumerates its keys. Null or empty input
		/// returns null, not an empty string.
		/// </summary>
		private static string ConstructURLParameters(Dictionary<string, string> parameters)
		{
			string result = null;
			if (parameters == null || parameters.Count == 0)
			{
				return result;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("?");
			foreach (string current in parameters.Keys)
			{
				// Keys are encoded as well as values, so a key holding "&" or "=" cannot split a
				// pair.
				string str = HttpUtility.UrlEncode(current, Encoding.UTF8);
				string str2 = HttpUtility.UrlEncode(parameters[current], Encoding.UTF8);
				stringBuilder.Append(str).Append("=").Append(str2).Append("&");
			}
			// The Count check above means the loop ran at least once, so the character removed
			// here is the "&" appended after the final pair.
			stringBuilder.Remove(stringBuilder.Length - 1, 1);
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Produces the form body text for ConfigDefaultPostRequest. It starts with "?_=" and then
		/// adds "&amp;key=value" before each pair, so there is no trailing separator to strip. For
		/// example, {"fId": "9", "nName": "a&amp;b"} gives "?_=&amp;fId=9&amp;nName=a%26b". Null or
		/// empty input returns null.
		/// </summary>
		public static string ConstructPostURLParameters(Dictionary<string, string> parameters)
		{
			string result = null;
			if (parameters == null || parameters.Count == 0)
			{
				return result;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("?_=");
			foreach (string current in parameters.Keys)
			{
				string str = HttpUtility.UrlEncode(current, Encoding.UTF8);
				// HttpUtility.UrlEncode returns null for a null value, and appending null adds
				// nothing. A field added with a null value is therefore sent as "key=" with an
				// empty value.
				string str2 = HttpUtility.UrlEncode(parameters[current], Encoding.UTF8);
				stringBuilder.Append("&").Append(str).Append("=").Append(str2);
			}
			return stringBuilder.ToString();
		}
		/// <summary>
		/// Builds the login form POST to "/user/login". isVerify is sent through bool.ToString(),
		/// so as "True" or "False". The verification code is added only when non-null, and the
		/// class constant is always added as "_token_". For example, user "u", password "p", false
		/// and a null code give the fields name, passwd, isVerify=False and _token_.
		/// </summary>
		public static CloudBoxRequest MakeLoginRequest(string userName, string password, bool isVerify, string code)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", userName);
			dictionary.Add("passwd", password);
			dictionary.Add("isVerify", isVerify.ToString());
			if (code != null)
			{
				dictionary.Add("code", code);
			}
			dictionary.Add("_token_", token);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/login", dictionary);
			return result;
		}
		/// <summary>
		/// Sends no fields, so ConfigDefaultPostRequest builds the body from an empty string, not
		/// from "?_=".
		/// </summary>
		public static CloudBoxRequest MakeLoginOut()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/logout", null);
			return cloudBoxRequest;
		}
		/// <summary>
		/// type is sent as decimal text, so 2 becomes "2". mobile is added even when null and then
		/// goes out as "mobile=".
		/// </summary>
		public static CloudBoxRequest MakeSendMSG(string mobile, int type)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("mobile", mobile);
			dictionary.Add("type", type.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/send", dictionary);
			return result;
		}
		/// <summary>
		/// This builder and the next three send no fields; they differ only in the category path.
		/// </summary>
		internal static CloudBoxRequest MakeUserInfo()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/info", null);
			return cloudBoxRequest;
		}
		internal static CloudBoxRequest MakeUserSpace()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/space", null);
			return cloudBoxRequest;
		}
		internal static CloudBoxRequest MakeLeftSpace()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/dept/space", null);
			return cloudBoxRequest;
		}
		internal static CloudBoxRequest MakeUserSpaceAnalyze()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/analyze", null);
			return cloudBoxRequest;
		}
		/// <summary>
		/// The new display name goes in the "name" field, the same key the login request uses for
		/// the account name.
		/// </summary>
		internal static CloudBoxRequest MakeUserUpdateName(string userName)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", userName);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/upInfo", dictionary);
			return result;
		}
		/// <summary>
		/// Both fields are added even when null, and a null value goes out as an empty pair such as
		/// "code=".
		/// </summary>
		internal static CloudBoxRequest MakeUserModifyMobile(string newMobile, string code)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("nMobile", newMobile);
			dictionary.Add("code", code);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/mobile", dictionary);
			return result;
		}
		/// <summary>
		/// The new password and the code are added unconditionally and sent as plain form fields to
		/// "/user/passWd".
		/// </summary>
		public static CloudBoxRequest MakeUserModifyPassWord(string password, string code)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("password", password);
			dictionary.Add("code", code);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/passWd", dictionary);
			return result;
		}
		/// <summary>
		/// The two flags are always sent as "True"/"False". departId is added only when given.
		/// removeUsers, when non-null, is joined with commas into one field, so {"a", "b"} becomes
		/// "a,b", encoded as "a%2cb" in the body.
		/// </summary>
		public static CloudBoxRequest MakeDepartmentTree(bool isHasUser, string departId, bool isRemoveOwn, string[] removeUsers)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("isHasUser", isHasUser.ToString());
			dictionary.Add("isRemoveOwn", isRemoveOwn.ToString());
			if (departId != null)
			{
				dictionary.Add("id", departId);
			}
			if (removeUsers != null)
			{
				string str = null;
				string[] array = removeUsers;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					// The null test tells the first piece from later ones: the first sets str and
					// each later one is prefixed with a comma. A null first element leaves str
					// null, so the next element starts the list. A null later element adds a bare
					// comma, as in "a,". An empty array leaves str null, and the field is sent as
					// "removeUsers=".
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("removeUsers", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/dTree", dictionary);
			return result;
		}
		/// <summary>
		/// page, count and unRead are always sent, the flag as "True"/"False", to "/user/msg".
		/// </summary>
		internal static CloudBoxRequest MakemMsgGetList(int page, int count, bool unRead)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("page", page.ToString());
			dictionary.Add("count", count.ToString());
			dictionary.Add("unRead", unRead.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/msg", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakemMsgGetCount()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/mc", null);
			return cloudBoxRequest;
		}
		/// <summary>
		/// A single message id goes in "id"; MakemMsgDelete below uses the same layout with a
		/// different path.
		/// </summary>
		internal static CloudBoxRequest MakemMsgSetRead(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/mread", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakemMsgSetAllRead()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/maRead", null);
			return cloudBoxRequest;
		}
		internal static CloudBoxRequest MakemMsgDelete(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/user/delMsg", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakemMsgClear()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/user/clearMsg", null);
			return cloudBoxRequest;
		}
		/// <summary>
		/// The only builder that produces a GET. pId, when given, becomes a path segment after
		/// "/file/get", and the other fields go in the query string through ConstructRequestBase.
		/// contentType and entity stay null, so ContentLength is 0. For example, pId "42", count 20
		/// and page 1 give a url starting base + "/file/get/42?" followed by count=20, page=1,
		/// isSync=False and noFile=False joined with "&amp;".
		/// </summary>
		public static CloudBoxRequest MakeGetPersonalFileList(string pId, int count, int page, string order, string asc, bool isSync, bool noFile)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			string text = "/file/get";
			if (pId != null)
			{
				// pId is placed into the path as given, without the URL encoding that the query
				// values receive.
				text = text + "/" + pId;
			}
			dictionary.Add("isSync", isSync.ToString());
			dictionary.Add("noFile", noFile.ToString());
			// Only the url is taken from the ConstructRequestBase result; that intermediate object
			// is then dropped.
			return new CloudBoxRequest
			{
				method = "GET",
				url = CloudBoxRequest.ConstructRequestBase(text, dictionary).url
			};
		}
		/// <summary>
		/// Returns a URL string, not a request. The current user's id from RuntimeContext is
		/// encoded as the single "id" query parameter on "/user/getPorU". For example, id "u 1"
		/// gives base + "/user/getPorU?id=u+1". UserInfo must be non-null when this runs, because
		/// its userId is read directly.
		/// </summary>
		public static string GetUserImageStr()
		{
			string result = string.Empty;
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", RuntimeContext.GetContext().UserInfo.userId);
			string str = string.Empty;
			if (dictionary != null && dictionary.Keys.Count > 0)
			{
				str = CloudBoxRequest.ConstructURLParameters(dictionary);
			}
			result = "http://box.example/cloudbox/user/getPorU" + str;
			return result;
		}
		/// <summary>
		/// Formats the request for logs: url, method, content type, ContentLength and the body. The
		/// body is decoded as UTF-8 text only when it exists and is at most 1024 bytes. A null body
		/// or a longer one prints "octet", so a 2000-byte body shows "octet" and a 30-byte form
		/// body shows its text, starting with "?_=".
		/// </summary>
		public override string ToString()
		{
			return string.Format("CloudBoxRequest: [URL: {0}], [Method: {1}], [Content-Type: {2}], [Content-Length: {3}], [Entity: {4}]", new object[]
			{
				this.url,
				this.method,
				this.contentType,
				this.ContentLength,
				(this.entity == null || this.entity.Length > 1024) ? "octet" : StringUtils.UTF8BytesToString(this.entity)
			});
		}
		/// <summary>
		/// toId is always sent. fileIds is joined with commas into "fIds" only when the array is
		/// non-null. With a null array the body carries only toId.
		/// </summary>
		public static CloudBoxRequest MakePostPersonMoveFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("toId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/move", dictionary);
			return result;
		}
		/// <summary>
		/// isSync defaults to false and is then sent as "False". The file id goes in "fId" and the
		/// new name in "nName".
		/// </summary>
		public static CloudBoxRequest MakePostRenameFile(string newName, string fileId, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			dictionary.Add("nName", newName);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/rename", dictionary);
			return result;
		}
		/// <summary>
		/// Joins hashs with commas into "hash" and adds that field in every case, so a null or
		/// empty array sends "hash=" with no value. size, bSize and token are optional. fctime and
		/// fmtime are sent as the decimal text of the longs. For example, hashs {"h1", "h2"} gives
		/// hash=h1%2ch2 in the body.
		/// </summary>
		public static CloudBoxRequest MakePostFastUpload(string[] hashs, string parentId, string fileName, string size, string bSize, string token, long fctime, long fmtime, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string str = null;
			if (hashs != null)
			{
				string[] array = hashs;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
			}
			dictionary.Add("hash", str);
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			dictionary.Add("isSync", isSync.ToString());
			if (size != null)
			{
				dictionary.Add("size", size);
			}
			if (bSize != null)
			{
				dictionary.Add("bSize", bSize);
			}
			// Here token is the parameter, which hides the class constant of the same name.
			if (token != null)
			{
				dictionary.Add("token", token);
			}
			dictionary.Add("fctime", fctime.ToString());
			dictionary.Add("fmtime", fmtime.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/fUpload", dictionary);
			return result;
		}
		/// <summary>
		/// Posts to the same "/file/getPos" path as MakeFileBreakPos, but takes ownerType as a
		/// string and leaves out type and token when they are null. MakeFileBreakPos sends both
		/// every time, with its int owner type converted to text.
		/// </summary>
		internal static CloudBoxRequest MakePostBreakPos(string parentId, string fileName, string ownerType, string token)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			if (token != null)
			{
				dictionary.Add("token", token);
			}
			if (ownerType != null)
			{
				dictionary.Add("type", ownerType);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/getPos", dictionary);
			return result;
		}
		/// <summary>
		/// The personal folder builder sends the name as "fName". The share and company folder
		/// builders send the same argument as "name".
		/// </summary>
		internal static CloudBoxRequest MakeCreateFold(string parentId, string fileName, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/create", dictionary);
			return result;
		}
		/// <summary>
		/// Same field layout as MakePostPersonMoveFile; only the path "/file/copy" differs.
		/// </summary>
		public static CloudBoxRequest MakePersonCopyFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("toId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/copy", dictionary);
			return result;
		}
		/// <summary>
		/// isSync is added before the ids. When fileIds is null, only isSync is sent.
		/// </summary>
		internal static CloudBoxRequest MakePersonDeleteFile(string[] fileIds, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("isSync", isSync.ToString());
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/delete", dictionary);
			return result;
		}
		/// <summary>
		/// When ids is null the dictionary stays empty. ConfigDefaultPostRequest then sends an
		/// empty body rather than "?_=".
		/// </summary>
		internal static CloudBoxRequest MakeRecycleDeleteFile(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/delRF", dictionary);
			return result;
		}
		/// <summary>
		/// type is always added; a null type goes out as "type=".
		/// </summary>
		public static CloudBoxRequest MakeRecycleClear(string type)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("type", type);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/clear", dictionary);
			return result;
		}
		/// <summary>
		/// type, page and count are always sent; order, asc and the search key only when non-null.
		/// </summary>
		public static CloudBoxRequest MakeGetRecycleFiles(string type, string order, string asc, int page, int count, string key)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("type", type);
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			dictionary.Add("page", page.ToString());
			dictionary.Add("count", count.ToString());
			if (key != null)
			{
				dictionary.Add("key", key);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/getR", dictionary);
			return result;
		}
		/// <summary>
		/// Joined ids go under "ids" to "/file/restor". A null array gives an empty body, as in
		/// MakeRecycleDeleteFile.
		/// </summary>
		public static CloudBoxRequest MakeRestoreFromRecycle(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/restor", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakePersonShowVersions(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/vers", dictionary);
			return result;
		}
		/// <summary>
		/// The file id is sent under "sId", not "fId", together with "vId". The share and company
		/// restore builders use the same two keys.
		/// </summary>
		public static CloudBoxRequest MakePersonRestoreVersion(string fileId, string versionId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("sId", fileId);
			dictionary.Add("vId", versionId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/rVer", dictionary);
			return result;
		}
		/// <summary>
		/// The office value goes out as its decimal text under "office". The share and company
		/// create-file builders send it as "type" and the name as "name".
		/// </summary>
		internal static CloudBoxRequest MakePersonCreateFile(string fileName, string parentId, int office)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fName", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("office", office.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/cFile", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakePersonGetFoldSize(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/fSize", dictionary);
			return result;
		}
		/// <summary>
		/// Passes an empty dictionary instead of null. ConfigDefaultPostRequest treats the two
		/// alike, so the body is built from an empty string.
		/// </summary>
		internal static CloudBoxRequest MakeLabelGetUsed()
		{
			Dictionary<string, string> urlArguments = new Dictionary<string, string>();
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/label/used", urlArguments);
			return result;
		}
		/// <summary>
		/// fIds is joined and added before name; name is added even when null.
		/// </summary>
		internal static CloudBoxRequest MakeLabelAdd(string name, string[] fileIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			dictionary.Add("name", name);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/label/add", dictionary);
			return result;
		}
		/// <summary>
		/// Like MakeLabelGetUsed, the empty dictionary leads to an empty body.
		/// </summary>
		internal static CloudBoxRequest MakeLatestVisitClear()
		{
			Dictionary<string, string> urlArguments = new Dictionary<string, string>();
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/clear", urlArguments);
			return result;
		}
		internal static CloudBoxRequest MakeLatestVisitDelete(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/del", dictionary);
			return result;
		}
		/// <summary>
		/// Sends id and both flags as "True"/"False". MakeCollectionCheckOpen uses the same layout
		/// on "/col/check".
		/// </summary>
		internal static CloudBoxRequest MakeLatestVisitCheckOpen(string id, bool isJump, bool isView)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			dictionary.Add("isJump", isJump.ToString());
			dictionary.Add("isView", isView.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/check", dictionary);
			return result;
		}
		/// <summary>
		/// The entry id goes in "id" and the new name in "name", unlike the personal rename, which
		/// uses "fId" and "nName".
		/// </summary>
		internal static CloudBoxRequest MakeLatestVisitReName(string newName, string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			dictionary.Add("name", newName);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/rename", dictionary);
			return result;
		}
		/// <summary>
		/// Same layout as MakeLatestVisitDelete but posts to "/latest/delF" instead of
		/// "/latest/del".
		/// </summary>
		internal static CloudBoxRequest MakeLatestVisitDelToRecycle(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/delF", dictionary);
			return result;
		}
		/// <summary>
		/// page and count are always sent; order and asc only when non-null.
		/// </summary>
		internal static CloudBoxRequest MakeLatestVisitGetDatas(int page, int count, string order, string asc)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("page", page.ToString());
			dictionary.Add("count", count.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/latest/get", dictionary);
			return result;
		}
		/// <summary>
		/// The file ids are sent under "ids", not "fIds", as in the other collection builders.
		/// </summary>
		public static CloudBoxRequest MakeCollectionCreate(string[] fileIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/col/create", dictionary);
			return result;
		}
		public static CloudBoxRequest MakeCollectionGetList(int count, int page, string order, string asc)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/col/get", dictionary);
			return result;
		}
		/// <summary>
		/// Same "ids" layout as MakeCollectionCreate, posted to "/col/cancel".
		/// </summary>
		public static CloudBoxRequest MakeCollectionCancel(string[] fileIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/col/cancel", dictionary);
			return result;
		}
		public static CloudBoxRequest MakeCollectionDeletes(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/col/del", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCollectionCheckOpen(string id, bool isJump, bool isView)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			dictionary.Add("isJump", isJump.ToString());
			dictionary.Add("isView", isView.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/col/check", dictionary);
			return result;
		}
		/// <summary>
		/// No fields, so the body is empty.
		/// </summary>
		internal static CloudBoxRequest MakeCollectionClear()
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(cloudBoxRequest, "/col/clear", null);
			return cloudBoxRequest;
		}
		/// <summary>
		/// Sends one file id as "fId"; MakeQuickDelete takes an array under "ids" instead.
		/// </summary>
		internal static CloudBoxRequest MakeQuickCreate(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/quick/add", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeQuickDelete(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/quick/del", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeQuickGetList(int count, int page, string order, string asc)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/quick/get", dictionary);
			return result;
		}
		/// <summary>
		/// per is always added, and fileIds is joined into "fIds" when non-null. validTime is
		/// written to "rd" in the custom pattern "yyyy-MM-dd HH:mm:ss": a 24-hour clock, whole
		/// seconds, no zone or offset. rp and content are added only when non-null.
		/// </summary>
		internal static CloudBoxRequest MakeLinkCreate(string per, string[] fileIds, DateTime validTime, string password, string content)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("per", per);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			// In a .NET custom format string ":" stands for the current culture's time separator.
			// The text therefore follows the culture in effect on the calling thread.
			dictionary.Add("rd", validTime.ToString("yyyy-MM-dd HH:mm:ss"));
			if (password != null)
			{
				dictionary.Add("rp", password);
			}
			if (content != null)
			{
				dictionary.Add("content", content);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/create", dictionary);
			return result;
		}
		/// <summary>
		/// Link ids are joined under "ids"; a null array gives an empty body.
		/// </summary>
		public static CloudBoxRequest MakeLinkDelete(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/del", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeLinkGetConfig(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/getConf", dictionary);
			return result;
		}
		/// <summary>
		/// count and page are always sent; order, asc and key only when non-null.
		/// </summary>
		public static CloudBoxRequest MakeLinkGetList(int count, int page, string order, string asc, string key)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			if (key != null)
			{
				dictionary.Add("key", key);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/get", dictionary);
			return result;
		}
		/// <summary>
		/// Uses the same fields and date format as MakeLinkCreate, but names one link by "id"
		/// instead of listing file ids.
		/// </summary>
		internal static CloudBoxRequest MakeLinkUpdate(string per, string id, DateTime validTime, string password, string content)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("per", per);
			dictionary.Add("id", id);
			dictionary.Add("rd", validTime.ToString("yyyy-MM-dd HH:mm:ss"));
			if (password != null)
			{
				dictionary.Add("rp", password);
			}
			if (content != null)
			{
				dictionary.Add("content", content);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/update", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeLinkCopy(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/link/copy", dictionary);
			return result;
		}
		/// <summary>
		/// key and pId are always added, so null values go out as empty pairs. ownerType is
		/// optional and sent as "otype". The int search and module types go out as "type" and
		/// "mtype".
		/// </summary>
		internal static CloudBoxRequest MakeSearcherFile(string key, string order, string asc, string ownerType, int searchType, int moduleType, string parentId, int page, int count)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			dictionary.Add("key", key);
			if (ownerType != null)
			{
				dictionary.Add("otype", ownerType);
			}
			dictionary.Add("type", searchType.ToString());
			dictionary.Add("mtype", moduleType.ToString());
			dictionary.Add("pId", parentId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/search/index", dictionary);
			return result;
		}
		/// <summary>
		/// Builds a JSON POST whose body is the serialized perViews array. fileId is concatenated
		/// into the category's query string without encoding, so this request carries data in both
		/// the URL and the body.
		/// </summary>
		internal static CloudBoxRequest MakeShareCreate(PerView[] perViews, string fileId)
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigJsonPostRequest(cloudBoxRequest, "/share/create?fId=" + fileId, perViews);
			return cloudBoxRequest;
		}
		/// <summary>
		/// Same shape as MakeShareCreate, posted to "/share/set".
		/// </summary>
		internal static CloudBoxRequest MakeShareSetPermission(PerView[] perViews, string fileId)
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigJsonPostRequest(cloudBoxRequest, "/share/set?fId=" + fileId, perViews);
			return cloudBoxRequest;
		}
		internal static CloudBoxRequest MakeShareExit(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/exit", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeShareGetFilePermissions(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/getFP", dictionary);
			return result;
		}
		/// <summary>
		/// fileId is an optional "fId" body field here. MakeShareGetOtherList instead puts its id
		/// into the path.
		/// </summary>
		public static CloudBoxRequest MakeShareGetMyList(string fileId, string order, string asc, int page, int count, bool isSync, bool noFile)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			if (fileId != null)
			{
				dictionary.Add("fId", fileId);
			}
			dictionary.Add("isSync", isSync.ToString());
			dictionary.Add("noFile", noFile.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/gets", dictionary);
			return result;
		}
		/// <summary>
		/// parentId, when given, is appended to "/share/enter" as a raw path segment, so "5" gives
		/// base + "/share/enter/5". The remaining fields stay in the POST body.
		/// </summary>
		public static CloudBoxRequest MakeShareGetOtherList(string parentId, string order, string asc, int page, int count, bool isSync, bool noFile)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			string text = "/share/enter";
			if (parentId != null)
			{
				text = text + "/" + parentId;
			}
			dictionary.Add("isSync", isSync.ToString());
			dictionary.Add("noFile", noFile.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, text, dictionary);
			return result;
		}
		public static CloudBoxRequest MakeShareDeleteShare(string[] fileIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/del", dictionary);
			return result;
		}
		/// <summary>
		/// The name goes in "name" and the office value in "type", unlike the personal create-file
		/// builder's "fName" and "office".
		/// </summary>
		internal static CloudBoxRequest MakeShareCreateFile(string fileName, string parentId, int office)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("type", office.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/cFile", dictionary);
			return result;
		}
		/// <summary>
		/// isSync defaults to false. Unlike the personal folder builder, the name is sent as
		/// "name".
		/// </summary>
		internal static CloudBoxRequest MakeShareCreateFold(string parentId, string fileName, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/cFold", dictionary);
			return result;
		}
		/// <summary>
		/// Same field set and null handling as MakePostFastUpload: "hash" is always present, and
		/// size, bSize and token are optional. It posts to "/share/fUpload".
		/// </summary>
		internal static CloudBoxRequest MakeShareFastUpload(string[] hashList, string parentId, string fileName, string size, string bSize, string token, long fctime, long fmtime, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string str = null;
			if (hashList != null)
			{
				string[] array = hashList;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
			}
			dictionary.Add("hash", str);
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			dictionary.Add("isSync", isSync.ToString());
			if (size != null)
			{
				dictionary.Add("size", size);
			}
			if (bSize != null)
			{
				dictionary.Add("bSize", bSize);
			}
			if (token != null)
			{
				dictionary.Add("token", token);
			}
			dictionary.Add("fctime", fctime.ToString());
			dictionary.Add("fmtime", fmtime.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/fUpload", dictionary);
			return result;
		}
		/// <summary>
		/// The destination is sent as "pId", whereas the personal and company copy and move
		/// builders send it as "toId".
		/// </summary>
		internal static CloudBoxRequest MakeShareCopyFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("pId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/copy", dictionary);
			return result;
		}
		/// <summary>
		/// Like MakeShareCopyFile, this uses "pId" for the destination and posts to "/share/move".
		/// </summary>
		internal static CloudBoxRequest MakeShareMoveFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("pId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/move", dictionary);
			return result;
		}
		/// <summary>
		/// isSync is added first. fIds goes out only when the array is non-null, and the request
		/// posts to "/share/delF".
		/// </summary>
		internal static CloudBoxRequest MakeShareDeleteFile(string[] fileIds, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("isSync", isSync.ToString());
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/delF", dictionary);
			return result;
		}
		/// <summary>
		/// Uses "fId" and "nName" like the personal rename; the company rename sends the new name
		/// as "name".
		/// </summary>
		internal static CloudBoxRequest MakeShareReName(string newName, string fileId, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			dictionary.Add("nName", newName);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/rename", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeShareShowVersions(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/vers", dictionary);
			return result;
		}
		/// <summary>
		/// Despite its name this posts to "/share/rVer", with the "sId" and "vId" keys.
		/// </summary>
		internal static CloudBoxRequest MakeShowRestoreVersion(string fileId, string versionId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("sId", fileId);
			dictionary.Add("vId", versionId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/rVer", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeShareGetFoldSize(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/fSize", dictionary);
			return result;
		}
		/// <summary>
		/// Lock and unlock each send a single "fId" and differ only in their path.
		/// </summary>
		internal static CloudBoxRequest MakeShareUnLockFile(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/unLock", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeShareLockFile(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/share/lock", dictionary);
			return result;
		}
		/// <summary>
		/// count and page are always sent; order, asc and the name filter only when non-null.
		/// </summary>
		internal static CloudBoxRequest MakeGroupGetList(int count, int page, string order, string asc, string name)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			if (name != null)
			{
				dictionary.Add("name", name);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/group/get", dictionary);
			return result;
		}
		/// <summary>
		/// userIds is joined with commas into "uIds" when non-null, and name is always added.
		/// </summary>
		public static CloudBoxRequest MakeGroupCreate(string name, string[] userIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (userIds != null)
			{
				string str = null;
				string[] array = userIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("uIds", str);
			}
			dictionary.Add("name", name);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/group/create", dictionary);
			return result;
		}
		public static CloudBoxRequest MakeGroupGetAllUser(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/group/users", dictionary);
			return result;
		}
		/// <summary>
		/// Same fields as MakeGroupCreate plus the group "id", posted to "/group/set".
		/// </summary>
		public static CloudBoxRequest MakeGroupUpdate(string id, string name, string[] userIds)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (userIds != null)
			{
				string str = null;
				string[] array = userIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("uIds", str);
			}
			dictionary.Add("name", name);
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/group/set", dictionary);
			return result;
		}
		public static CloudBoxRequest MakeGroupDelete(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/group/del", dictionary);
			return result;
		}
		/// <summary>
		/// name, mId and vol are always added, so null values go out as empty pairs. createType is
		/// sent as decimal text under "cType", and departId only when non-null, as "dId".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyCreate(string name, string managerId, string volume, int createType, string departId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", name);
			dictionary.Add("mId", managerId);
			dictionary.Add("vol", volume);
			dictionary.Add("cType", createType.ToString());
			if (departId != null)
			{
				dictionary.Add("dId", departId);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/create", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanySingleLib(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/single", dictionary);
			return result;
		}
		/// <summary>
		/// A JSON POST like MakeShareSetPermission. fileId is concatenated raw into
		/// "/company/conf?fId=".
		/// </summary>
		internal static CloudBoxRequest MakeCompanySetPermission(PerView[] perViews, string fileId)
		{
			CloudBoxRequest cloudBoxRequest = new CloudBoxRequest();
			CloudBoxRequest.ConfigJsonPostRequest(cloudBoxRequest, "/company/conf?fId=" + fileId, perViews);
			return cloudBoxRequest;
		}
		/// <summary>
		/// All four fields are sent unconditionally; the company id goes last as "id".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyUpdate(string id, string name, string managerId, string volume)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", name);
			dictionary.Add("mId", managerId);
			dictionary.Add("vol", volume);
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/update", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyDelete(string id)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", id);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/delete", dictionary);
			return result;
		}
		/// <summary>
		/// The flag is sent as "True"/"False" under "nper".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyGetRoot(bool needPermission)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("nper", needPermission.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/get", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyGetFilePermissions(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/getPer", dictionary);
			return result;
		}
		/// <summary>
		/// Same fields and null handling as MakePostFastUpload, posted to "/company/fUpload".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyFastUpload(string[] hashList, string parentId, string fileName, string size, string bSize, string token, long fctime, long fmtime, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			string str = null;
			if (hashList != null)
			{
				string[] array = hashList;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
			}
			dictionary.Add("hash", str);
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			dictionary.Add("isSync", isSync.ToString());
			if (size != null)
			{
				dictionary.Add("size", size);
			}
			if (bSize != null)
			{
				dictionary.Add("bSize", bSize);
			}
			if (token != null)
			{
				dictionary.Add("token", token);
			}
			dictionary.Add("fctime", fctime.ToString());
			dictionary.Add("fmtime", fmtime.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/fUpload", dictionary);
			return result;
		}
		/// <summary>
		/// isSync has no default here, unlike the personal and share folder builders, so callers
		/// must pass it.
		/// </summary>
		internal static CloudBoxRequest MakeCompanyCreateFold(string parentId, string fileName, bool isSync)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/cFold", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyCreateFile(string fileName, string parentId, int office)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("name", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("type", office.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/cFile", dictionary);
			return result;
		}
		/// <summary>
		/// The new name goes in "name", not "nName" as in the personal and share renames.
		/// </summary>
		internal static CloudBoxRequest MakeCompanyReName(string newName, string fileId, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			dictionary.Add("name", newName);
			dictionary.Add("isSync", isSync.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/rename", dictionary);
			return result;
		}
		internal static CloudBoxRequest CompanyShowVersions(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/vers", dictionary);
			return result;
		}
		/// <summary>
		/// Uses the "sId" and "vId" keys, posted to "/company/rVer".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyRestoreVersion(string fileId, string versionId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("sId", fileId);
			dictionary.Add("vId", versionId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/rVer", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyGetFoldSize(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/fSize", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyUnLockFile(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/unLock", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyLockFile(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/lock", dictionary);
			return result;
		}
		/// <summary>
		/// The destination is "toId", as in the personal builders, and the joined ids are "fIds".
		/// </summary>
		internal static CloudBoxRequest MakeCompanyCopyFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("toId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/copy", dictionary);
			return result;
		}
		internal static CloudBoxRequest MakeCompanyMoveFile(string[] fileIds, string toId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("toId", toId);
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/move", dictionary);
			return result;
		}
		/// <summary>
		/// isSync is always sent. The path is "/company/delFile", not the "/delete" or "/delF" used
		/// for personal and share files.
		/// </summary>
		internal static CloudBoxRequest MakeCompanyDeleteFile(string[] fileIds, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("isSync", isSync.ToString());
			if (fileIds != null)
			{
				string str = null;
				string[] array = fileIds;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("fIds", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/company/delFile", dictionary);
			return result;
		}
		/// <summary>
		/// fileId, when given, becomes a raw path segment after "/company/enter". All other fields
		/// go in the POST body.
		/// </summary>
		internal static CloudBoxRequest MakeCompanyGetList(string fileId, string order, string asc, int page, int count, bool isSync, bool noFile)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("count", count.ToString());
			dictionary.Add("page", page.ToString());
			if (order != null)
			{
				dictionary.Add("order", order);
			}
			if (asc != null)
			{
				dictionary.Add("asc", asc);
			}
			string text = "/company/enter";
			if (fileId != null)
			{
				text = text + "/" + fileId;
			}
			dictionary.Add("isSync", isSync.ToString());
			dictionary.Add("noFile", noFile.ToString());
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, text, dictionary);
			return result;
		}
		/// <summary>
		/// page, count and id are always added; a null fileId goes out as "id=".
		/// </summary>
		internal static CloudBoxRequest MakeDynamicGetList(string fileId, int page, int count)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("page", page.ToString());
			dictionary.Add("count", count.ToString());
			dictionary.Add("id", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/dynamic/get", dictionary);
			return result;
		}
		/// <summary>
		/// Sends a file block directly instead of returning a request. The form fields, the open
		/// stream and the pos and blockEnd values go to NetManager.HttpUploadFile, and its
		/// HttpWebResponse is returned to the caller. pos is also sent as a form field. foldPath,
		/// size, hash, token and bSize are added only when non-null.
		/// </summary>
		internal static HttpWebResponse UploadFile(string fileName, string parentId, string foldPath, string size, long pos, long blockEnd, string hash, string token, string bSize, long fctime, long fmtime, FileStream fileStream, int ownerType, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fName", fileName);
			dictionary.Add("pId", parentId);
			dictionary.Add("isSync", isSync.ToString());
			if (foldPath != null)
			{
				dictionary.Add("foldPath", foldPath);
			}
			if (size != null)
			{
				dictionary.Add("size", size);
			}
			dictionary.Add("pos", pos.ToString());
			if (hash != null)
			{
				dictionary.Add("hash", hash);
			}
			if (token != null)
			{
				dictionary.Add("token", token);
			}
			dictionary.Add("fctime", fctime.ToString());
			if (bSize != null)
			{
				dictionary.Add("bSize", bSize);
			}
			dictionary.Add("fmtime", fmtime.ToString());
			// ownerType chooses the target: 0 gives "/file/upload", 1 "/company/upload" and 2
			// "/share/upload". Any other value leaves the bare base address as the URL.
			string str = "http://box.example/cloudbox";
			if (ownerType == 0)
			{
				str += "/file/upload";
			}
			else
			{
				if (1 == ownerType)
				{
					str += "/company/upload";
				}
				else
				{
					if (2 == ownerType)
					{
						str += "/share/upload";
					}
				}
			}
			return NetManager.HttpUploadFile(str, fileStream, dictionary, pos, blockEnd);
		}
		/// <summary>
		/// Always sends type and token; the int ownerType goes out as decimal text. Compare
		/// MakePostBreakPos, which skips both when they are null.
		/// </summary>
		internal static CloudBoxRequest MakeFileBreakPos(string parentId, string fileName, int ownerType, string token)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("pId", parentId);
			dictionary.Add("fName", fileName);
			dictionary.Add("type", ownerType.ToString());
			dictionary.Add("token", token);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/getPos", dictionary);
			return result;
		}
		/// <summary>
		/// Chooses the path and id fields by ownerType. 0, 1 and 2 send fileId as "fIds" to the
		/// personal, company and share download paths. 4 sends "fId" and "id" to
		/// "/latest/download". 5 sends only "id" to "/col/download" and ignores fileId. Any other
		/// value, including 3, leaves url as "", so the POST goes to the bare base address with
		/// only the common fields.
		/// </summary>
		internal static CloudBoxRequest sendDownLoad(string id, string fileId, int ownerType, long pos, int versionType, bool isView, long destSize, bool isSync = false)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			// These five fields go into every download request whatever the owner type; the flags
			// are sent as "True"/"False" and the longs as decimal text.
			dictionary.Add("isSync", isSync.ToString());
			dictionary.Add("vType", versionType.ToString());
			dictionary.Add("view", isView.ToString());
			dictionary.Add("pos", pos.ToString());
			dictionary.Add("destSize", destSize.ToString());
			string url = "";
			if (ownerType == 0)
			{
				url = "/file/download";
				dictionary.Add("fIds", fileId);
			}
			else
			{
				if (1 == ownerType)
				{
					url = "/company/download";
					dictionary.Add("fIds", fileId);
				}
				else
				{
					if (2 == ownerType)
					{
						url = "/share/down";
						dictionary.Add("fIds", fileId);
					}
					else
					{
						if (4 == ownerType)
						{
							url = "/latest/download";
							dictionary.Add("fId", fileId);
							dictionary.Add("id", id);
						}
						else
						{
							if (5 == ownerType)
							{
								url = "/col/download";
								dictionary.Add("id", id);
							}
						}
					}
				}
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, url, dictionary);
			return result;
		}
		/// <summary>
		/// machineId is always added and posted to "/sync/get".
		/// </summary>
		internal static CloudBoxRequest MakeSyncGetList(string machineId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("machineId", machineId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/sync/get", dictionary);
			return result;
		}
		/// <summary>
		/// The key is spelled "fileId" here, not the "fId" used by most other builders.
		/// </summary>
		internal static CloudBoxRequest MakeSyncGetRootFile(string fileId)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fileId", fileId);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/sync/rFile", dictionary);
			return result;
		}
		/// <summary>
		/// Joined ids go under "ids"; a null array gives an empty body.
		/// </summary>
		internal static CloudBoxRequest MakeSyncDeleteForIds(string[] ids)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			if (ids != null)
			{
				string str = null;
				string[] array = ids;
				for (int i = 0; i < array.Length; i++)
				{
					string str2 = array[i];
					if (str != null)
					{
						str = str + "," + str2;
					}
					else
					{
						str = str2;
					}
				}
				dictionary.Add("ids", str);
			}
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/sync/del", dictionary);
			return result;
		}
		/// <summary>
		/// All four fields are always added. ownerType arrives as a string and is sent unchanged as
		/// "type", and machineId as "mId".
		/// </summary>
		internal static CloudBoxRequest MakeSyncCreate(string fileId, string ownerType, string machineId, string path)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("fId", fileId);
			dictionary.Add("type", ownerType);
			dictionary.Add("mId", machineId);
			dictionary.Add("path", path);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/sync/create", dictionary);
			return result;
		}
		/// <summary>
		/// The file id is sent as "id", the parent ids string as "path" and the owner type as
		/// "type", all unconditionally, to "/file/cJump".
		/// </summary>
		internal static CloudBoxRequest MakeCheckOpenFile(string fileId, string parentIds, string ownerType)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary.Add("id", fileId);
			dictionary.Add("type", ownerType);
			dictionary.Add("path", parentIds);
			CloudBoxRequest result = new CloudBoxRequest();
			CloudBoxRequest.ConfigDefaultPostRequest(result, "/file/cJump", dictionary);
			return result;
		}
	}
}
