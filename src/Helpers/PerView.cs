/*
 * Holds a permission target, its permission text and a type number.
 */
namespace CloudBox.Helpers
{
    public class PerView
    {
        public string targetId;

        public string permission;

        public int type;

        /// <summary>
        /// For targetId a, permission r and type 1 this gives " targetId = a permission = r type =
        /// 1".
        /// </summary>
        public override string ToString()
        {
            return " targetId = " + this.targetId + " permission = " + this.permission + " type = " + this.type;
        }
    }
}
