/*
 * Plain data holder for team settings, with public fields and no logic.
 */
namespace CloudBox.Helpers
{
    public class TeamSettingInfo
    {
        public int createType;

        public string depId;

        public string teamName;

        public int teamSize;
        public string manageId;
    }
}
