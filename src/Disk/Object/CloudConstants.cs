/*
 * Shared constants: six-character permission codes, a multi-character sync separator,
 * location-type codes that FileObject.AddChild uses when merging entries, and upload-rejection
 * messages shown in Chinese. The messages cover an unsupported file type, exceeding the
 * single-file size limit, and all types being blocked.
 */
using System;

namespace CloudBox.Disk.Object {
    class CloudConstants {

        public static String FOBIDPERMISSION = "000001";
        public static String DVPERMISSION = "001100";
        public static String UPLOADPERMISSION = "010000";
        public static String PREVIEWPERMISSION = "000100";
        public static String UPPERMISSION = "010100";
        public static string UDVPERMISSION = "011100";
        public static string EDITPERMISSION = "011110";
        public static string MANAGEPERMISSION = "111110";

        /// <summary>
        /// A three-character separator, so callers that split on it must split on the whole string,
        /// not on single characters.
        /// </summary>
        public const string  SYNC_SPLIT_CHAR ="@&$";


        /// <summary>
        /// FileObject.AddChild compares against these: 0 means cloud only, 1 local only, and 2
        /// present on both sides.
        /// </summary>
        public const int FILE_TYPE_NET = 0;
        public const int FILE_TYPE_LOCAL = 1;
        public const int FILE_TYPE_NET_AND_LOCAL = 2;
        public const int FILE_TYPE_DOING = 3;


        public const string FILE_NOTSUPORT_FORMAT = "系统限定不支持上传该类型的文件";
        public const string FILE_NOTSUPORT_OUTOFSIZE = "超出系统限定单文件最大支持";
        public const string FILE_NOTSUPORT_ALL = "系统所有文件类型均不可上传";
    }
}
