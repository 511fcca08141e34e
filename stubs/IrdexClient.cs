// Plain stand-in for the maker's Irdex client library (Ninetowns.Irdex.Client): the connection objects
// that CommIrdexCon holds and closes. Nothing in this library opens one.
namespace Ninetowns.Irdex.Client
{
	public class Connection
	{
		public void Close() { }
	}

	public class Session
	{
		public void Close() { }
	}

	public class MessageSender
	{
		public void Close() { }
	}

	public class MessageReceiver
	{
		public void Close() { }
	}
}
