namespace CloudBox.NamedPipeServerImpl
{
    public class IconOverlayServer
    {
        public void Start() { }
    }
}
