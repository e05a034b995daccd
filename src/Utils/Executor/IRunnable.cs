namespace CloudBox.Utils.Executor
{
    public interface IRunnable
    {
        void Run();
    }
}
