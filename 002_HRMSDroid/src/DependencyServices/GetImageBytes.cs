using System;
using System.Net;
using System.Threading.Tasks;
using HRMS.Interface;
using HRMS.Droid.DependencyServices;
using Xamarin.Forms;


[assembly: Xamarin.Forms.Dependency(typeof(GetImageBytes))]
namespace HRMS.Droid.DependencyServices
{
	/// <summary>
	/// Class to Get Image bytes
	/// </summary>
	public class GetImageBytes : IGetImageBytes
	{
		/// <summary>
		/// To get image byte from a link
		/// </summary>
		/// <param name="Imagelink"></param>
		/// <returns></returns>
		public async Task<byte[]> GetImageByte(string Imagelink)
		{
			// Any failure, such as a bad or null link or a network error, returns null instead of
			// throwing. Callers must check for null.
			try
			{
				using (WebClient myWebClient = new WebClient())
				{
					byte[] myDataBuffer = await myWebClient.DownloadDataTaskAsync(Imagelink);

					if (myDataBuffer != null)
					{
						return myDataBuffer;
					}
					return null;
				}
			}
			catch (System.Exception ex)
			{
				string strExpMsg = ex.Message;
				return null;
			}
		}
	}
}
