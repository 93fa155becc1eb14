/*
 * Stand-in for Unity's WWW: a real HTTP GET through .NET's HttpClient (which follows the http_proxy
 * setting). A coroutine that yields it resumes once it is done. GetAudioClip decodes the MP3 with
 * NLayer to learn the clip's length.
 */
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using NLayer;

namespace UnityEngine
{
	public enum AudioType
	{
		MPEG = 13
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task<byte[]> request;
		readonly string url;

		public WWW( string url )
		{
			this.url = url;
			request = client.GetByteArrayAsync( url );
		}

		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return request.IsFaulted ? request.Exception.InnerException.Message : null; } }
		public byte[] bytes { get { return request.Status == TaskStatus.RanToCompletion ? request.Result : new byte[0]; } }

		// Gives null when the request failed, as there is no sound to make a clip of.
		public AudioClip GetAudioClip( bool threeD, bool stream, AudioType audioType )
		{
			if( error != null )
			{
				Debug.LogWarning( "WWW error: " + error );
				return null;
			}
			var mpeg = new MpegFile( new MemoryStream( bytes ) );
			var buffer = new float[4096];
			long samples = 0;
			for( int read; ( read = mpeg.ReadSamples( buffer, 0, buffer.Length ) ) > 0; )
				samples += read;
			return new AudioClip { name = url, length = (float)samples / ( mpeg.SampleRate * mpeg.Channels ) };
		}
	}
}
