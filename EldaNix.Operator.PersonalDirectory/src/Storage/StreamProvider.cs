using System;
using System.IO;

namespace EldaNix.Operator.PersonalDirectory.Storage
{
	/// <summary>
	/// Hands out the directory and hash file streams and closes the ones it still holds.
	/// </summary>
	public class StreamProvider : IStreamProvider
	{
		private Stream _stream;
        private Stream _hashStream;

        public string Key { get; set; }
		private readonly string _path;

		public StreamProvider(string path)
		{
			_path = path;
            // Default DES key, used by the reader when AES decryption gives nothing; DES needs
            // exactly 8 characters.
            Key = "YOUR_KEY";
		}

        public Stream HashStream() 
        {
            CloseHashStream();

            // Replaces every ".xml" in the path, not just the extension, and opens the same file
            // when the path has none.
            string path = _path.Replace(".xml", ".hash");

            try 
            {
                _hashStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite);
            }
            catch {}

            return _hashStream;
        }

		public Stream SaveFileStream()
		{
			CloseStream();
			// This stream is not tracked, so Close does not dispose it and the caller must.
			// On a first save the store's folder may not exist yet.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
			return new FileStream(_path, FileMode.Create);
		}

		public Stream OpenFileStream(bool writeAccess = true)
		{
			CloseStream();

			// An existing file is opened without a share mode, so another open handle makes this
			// throw to the caller.
			if (File.Exists(_path))
			{
				_stream = new FileStream(_path, writeAccess ? FileMode.OpenOrCreate : FileMode.Open, writeAccess ? FileAccess.ReadWrite : FileAccess.Read);
			}
			else
			{
				try
				{
					if (!string.IsNullOrEmpty(_path))
					{
						_stream = new FileStream(_path, writeAccess ? FileMode.OpenOrCreate : FileMode.Open, writeAccess ? FileAccess.ReadWrite : FileAccess.Read, FileShare.ReadWrite);
					}
				}
				catch
				{
					CloseStream();
				}
			}

			return _stream;
		}

		public void Close()
		{
			CloseStream();
            CloseHashStream();
		}

		private void CloseStream()
		{
			if (_stream != null)
			{
				_stream.Close();
				_stream = null;
			}
		}

        private void CloseHashStream() 
        {
            if (_hashStream != null) 
            {
                _hashStream.Close();
                _hashStream = null;
            }
        }
	}
}
