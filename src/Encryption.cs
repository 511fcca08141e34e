/*
 * Implements RC4 over sbyte buffers and files: prepare_key builds the state in an Rc4Key from a
 * seed and rc4 advances it, with a Base64 digest helper and a byte comparison beside them; as the
 * keystream is XORed in, each RC4 overload both encrypts and decrypts.
 */
using System;
using System.IO;

namespace telberix
{
	/// <summary>
	/// Summary description for Encryption.
	/// </summary>
	public partial class Encryption
	{
		private const int BUFFER_SIZE  = 4096;

		public String makeDigest(sbyte[] source)
		{
			if(source.Length == 0)
				return "";
			CommBASE64Encoder encoder = new CommBASE64Encoder ();
			sbyte[] digest = MD5string(source);
			return encoder.encodeBuffer(digest);
		}

		public void RC4(sbyte[] Source, int SourceLength, sbyte[] seed)
		{
			Rc4Key key;
			key = new Rc4Key ();		
			prepare_key(seed, seed.Length, key);
			rc4(Source, SourceLength, key);
		}

		public int RC4(String SourceFileName, String ObjFileName, String seed)
		{
			return RC4(SourceFileName, ObjFileName, MD5string(seed));
		}

		public int RC4(String SourceFileName, String ObjFileName,	sbyte[] seed)
		{
			FileStream sourceFile = null;
			FileStream objFile = null;
			try
			{
				Rc4Key key;
				key = new Rc4Key ();		
				prepare_key(seed, seed.Length, key);

				FileInfo FileSource  = new FileInfo(SourceFileName);
				FileInfo FileClear   = new FileInfo(ObjFileName);

				// Returns 1 for a missing source, 2 for an existing target, 0 on success and -1
				// after an IOException.
				if(!FileSource.Exists)
				{
					return 1;
				}

				if(FileClear.Exists) 
				{
					return 2;
				}

				sourceFile = new FileStream(SourceFileName, FileMode.Open, FileAccess.Read); 
				objFile    = new FileStream(ObjFileName, FileMode.Create, FileAccess.ReadWrite);

				sbyte[] buffer = new sbyte[BUFFER_SIZE];	
				// The cast reinterprets this same array as byte[], so the stream reads and writes
				// exactly the bytes rc4 transforms.
				byte[] bytes = (byte[])(Array)buffer;
				int bytesLeft = (int)sourceFile.Length;
				int bytesRead = 0;

				for(; bytesLeft > 0; 
					bytesLeft -= bytesRead)
				{
					bytesRead = (bytesLeft <= BUFFER_SIZE) ? bytesLeft : BUFFER_SIZE; 					
					bytesRead = sourceFile.Read (bytes, 0, bytesRead); 					
					// The key carries over between chunks, so a 10000-byte file done as 4096, 4096
					// and 1808 bytes matches a single pass.
					rc4(buffer, bytesRead, key);
					objFile.Write (bytes, 0, bytesRead);
				}

				objFile.Close();
				sourceFile.Close();
				return 0;
			}
			catch (IOException ioe)
			{
				Console.WriteLine(ioe.ToString());
				Console.Error.WriteLine(ioe.StackTrace);
			}
			finally
			{
				if (objFile != null)
					objFile.Close();
				if (sourceFile != null)
					sourceFile.Close();
			}
			return -1;
		}

		public void  prepare_key(sbyte[] key_data_ptr, int key_data_len, Rc4Key key)
		{
			int index1, index2;
			sbyte[]	state;
			char counter;
			
			state = key.state;
			
			for (counter = (char)0; counter < 256; counter++)
				state [counter] = (sbyte)counter;
				
			key.x = 0;
			key.y = 0;
			index1 = 0;
			index2 = 0;
				
			for (counter = (char)0; counter < 256; counter++)
			{
				// State bytes are signed, so 128–255 are stored negative; the mask restores the
				// unsigned sum, e.g. state −1 (255) plus key byte 2 gives 1, like 257 & 255.
				index2 = ((key_data_ptr[index1] + state[counter]) + index2) & 255;

				sbyte temp = state [counter];
				state[counter] = state[index2];
				state[index2] = temp;

				// index1 = Index of key_data_ptr 				
				index1 = ( index1 + 1 ) % key_data_len;
			}
		}

		public void  rc4(sbyte[] buffer_ptr, int buffer_len, Rc4Key key)
		{
			int x;
			int y;
			int	xorIndex;
			sbyte[] state;
			int counter;

			x = key.x;
			y = key.y;
			state = key.state;

			for (counter = 0; counter < buffer_len; counter ++)
			{
				x = (x + 1) & 255;

				y = (state [x] + y) & 255;
				sbyte temp = state [x];
				state[x] = state[y];
				state[y] = temp;

				xorIndex = (state [x] + state [y]) & 255;

				buffer_ptr [counter] ^= state [xorIndex];
			}

			// Saved as sbyte, x = 200 becomes −56; the next call's (−56 + 1) & 255 still gives
			// 201.
			key.x = (sbyte)x;
			key.y = (sbyte)y;
		}

		public bool bytCompare(sbyte[] Source, sbyte[] Object)
		{
			// Only the first Source.Length elements are compared, so an empty Source yields true
			// and Object must be at least as long.
			int nSize = Source.Length;
			for (int i = 0; i < nSize; i ++)
			{
				if (Source[i] != Object[i])
					return false;
			}
			return true;
		}

	}

	public class Rc4Key
	{
		public sbyte[] state;
		public sbyte x;
		public sbyte y;

		public Rc4Key()
		{
			state = new sbyte[256];
		}
	}
}
