using log4net;
using CloudBox.Utils;


namespace CloudBox.DAO
{
    public class SyncInfoDB : SQLOperator
    {
        public SyncInfoDB()
        {
            this.dataBaseFilePath = DirectoryUtils.CLOUDBOX_DB_FILE;
            this.Init("");
        }

        public override void CreateTable()
        {
            SyncFileDAO.CreateTable();
        }

        private static readonly SyncInfoDB instance = new SyncInfoDB();
        private static readonly ILog log = LogManager.GetLogger(typeof(SyncInfoDB));

        public override void OverwriteDatabase()
        {
            base.OverwriteDatabase();
            // Switches the journal to WAL on the freshly recreated file.
            instance.SetJournalMode(SQLOperator.JournalMode.Wal);
        }

        public static SyncInfoDB Instance
        {
            get
            {
                return instance;
            }
        }
    }
}
