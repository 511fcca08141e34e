// Plain stand-in for the maker's secure-socket library (Telnoto.Security) and its USB key: the socket is a
// plain TCP socket, no key is plugged in (empty certificate serial) and signing always succeeds.
using System;
using System.Net;
using System.Net.Sockets;

namespace Telnoto.Security
{
	public class SocketHelper
	{
		public Ssl.SecureSocket Initialize(bool isKeyAuth) { return new Ssl.SecureSocket(); }
		public String GetClientCertificateSerialNumber() { return ""; }
	}

	public class CryptographyHelper
	{
		public void TrySign() { }
	}

	public class SignException : Exception { }

	public class SecurityException : Exception { }
}

namespace Telnoto.Security.Ssl
{
	public class SecureSocket
	{
		private readonly Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

		public bool Connected { get { return socket.Connected; } }

		public void SetSocketOption(SocketOptionLevel level, SocketOptionName name, int value) { socket.SetSocketOption(level, name, value); }
		public void Connect(EndPoint remoteEP) { socket.Connect(remoteEP); }
		public int Send(byte[] buffer) { return socket.Send(buffer); }
		public int Send(byte[] buffer, int offset, int size, SocketFlags flags) { return socket.Send(buffer, offset, size, flags); }
		public int Receive(byte[] buffer) { return socket.Receive(buffer); }
		public void Close() { socket.Close(); }
	}
}
