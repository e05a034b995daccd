using System.Drawing;

namespace CloudBox.Properties
{
    /// <summary>
    /// 程序的图片资源（嵌入的 Properties/Images/*.png）
    /// </summary>
    internal static class Resources
    {
        private static Bitmap Get(string name)
        {
            return new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream("CloudBox.Properties.Images." + name + ".png"));
        }

        internal static Bitmap checkbox { get { return Get("checkbox"); } }
        internal static Bitmap checkbox_on { get { return Get("checkbox_on"); } }
        internal static Bitmap circle_blue { get { return Get("circle_blue"); } }
        internal static Bitmap circle_green { get { return Get("circle_green"); } }
        internal static Bitmap circle_orange { get { return Get("circle_orange"); } }
        internal static Bitmap circle_purple { get { return Get("circle_purple"); } }
        internal static Bitmap circle_red { get { return Get("circle_red"); } }
        internal static Bitmap Close_grey { get { return Get("Close_grey"); } }
        internal static Bitmap closeSlideBar { get { return Get("closeSlideBar"); } }
        internal static Bitmap create { get { return Get("create"); } }
        internal static Bitmap delete { get { return Get("delete"); } }
        internal static Bitmap edit { get { return Get("edit"); } }
        internal static Bitmap favority_grey { get { return Get("favority_grey"); } }
        internal static Bitmap mySync_grey { get { return Get("mySync_grey"); } }
        internal static Bitmap open_grey { get { return Get("open_grey"); } }
        internal static Bitmap openSlideBar { get { return Get("openSlideBar"); } }
        internal static Bitmap person_grey { get { return Get("person_grey"); } }
        internal static Bitmap recyle_grey { get { return Get("recyle_grey"); } }
        internal static Bitmap search { get { return Get("search"); } }
        internal static Bitmap setting { get { return Get("setting"); } }
        internal static Bitmap share_grey { get { return Get("share_grey"); } }
        internal static Bitmap smallCheck { get { return Get("smallCheck"); } }
        internal static Bitmap smallCheck_on { get { return Get("smallCheck_on"); } }
        internal static Bitmap syncComplete { get { return Get("syncComplete"); } }
        internal static Bitmap team_grey { get { return Get("team_grey"); } }
        internal static Bitmap transfer_grey { get { return Get("transfer_grey"); } }
        internal static Bitmap transferdoing { get { return Get("transferdoing"); } }
        internal static Bitmap transferlink_grey { get { return Get("transferlink_grey"); } }
        internal static Bitmap TransPause { get { return Get("TransPause"); } }
        internal static Bitmap TransStart { get { return Get("TransStart"); } }
        internal static Bitmap tree_NodeCollaps { get { return Get("tree_NodeCollaps"); } }
        internal static Bitmap tree_NodeExpend { get { return Get("tree_NodeExpend"); } }
    }
}
