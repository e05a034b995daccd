using System;

namespace CloudBox.Connection {
    /// <summary>
    /// Exception that arose out of problems regarding connectivity
    /// (ex, session not available, can't connect to host, etc.)
    /// </summary>
    public abstract class RemoteException : Exception {
	/// <summary>
	/// The class is abstract, so these constructors run only from a subclass.
	/// </summary>
	public RemoteException() {}
	public RemoteException(string msg) : base(msg) {}
	public RemoteException(string msg, Exception e) : base(msg, e) {}
    }

    /// <summary>
    /// Exception that arose because the server was misbehaving.  For example, a
    /// method returned NULL (which is generally not allowed, anywhere).
    /// </summary>
    public class ServerException: Exception {
	/// <summary>
	/// Derives from Exception, not RemoteException, so RemoteException handlers miss it.
	/// </summary>
	public ServerException() {}
	public ServerException(string msg) : base(msg) {}
	public ServerException(string msg, Exception e) : base(msg, e) {}
    }
}
