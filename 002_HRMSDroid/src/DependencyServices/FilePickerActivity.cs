/*
 * Lets the user pick a document through the system chooser and reports the outcome through static
 * events. OnCreate launches an open-document intent, and OnActivityResult turns the returned URI
 * into a path and display name, raises FilePicked or FilePickCancelled, then finishes the
 * activity. Listeners subscribe to the static events, so they get results without holding a
 * reference to this activity.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Webkit;
using HRMS.Interface;
using Xamarin.Forms;
using HRMS.Droid.DependencyServices;

namespace HRMS.Droid.DependencyServices
{
    /// <summary>
    /// Class for FilePicker
    /// </summary>
    [Activity(ConfigurationChanges = Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize)]
    [Preserve(AllMembers = true)]
    public class FilePickerActivity : Activity
	{
		/// <summary>
		/// For FilePicker
		/// </summary>
		public const string ExtraAllowedTypes = "EXTRA_ALLOWED_TYPES";
        private Context context;
		/// <summary>
		/// For FilePicker
		/// </summary>
		internal static event EventHandler<FilePickerEventArgs> FilePicked;

		/// <summary>
		/// For FilePicker
		/// </summary>
		internal static event EventHandler<FilePickerCancelledEventArgs> FilePickCancelled;
		/// <summary>
		/// For FilePicker
		/// </summary>
		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);

            // The application context is kept for the path and file-name lookups in
            // OnActivityResult.
            context = Android.App.Application.Context;

            var intent = new Intent(Intent.ActionOpenDocument);
            // The base type is fixed to PDF; any types passed in the extra are added separately as
            // ExtraMimeTypes.
            intent.SetType("application/pdf");
            // Only non-empty entries containing a slash are kept, so "image/png" passes while ""
            // or "png" is dropped; a missing extra gives null and nothing is added.
            var extraMimeTypes = Intent.GetStringArrayExtra(ExtraAllowedTypes)?.Where(o => !string.IsNullOrEmpty(o)
                                                                                                   && o.Contains("/"))
                                                                              .ToArray();
            if (extraMimeTypes != null && extraMimeTypes.Any())
				intent.PutExtra(Intent.ExtraMimeTypes, extraMimeTypes);
			intent.AddCategory(Intent.CategoryOpenable);
			try
			{
				StartActivityForResult(Intent.CreateChooser(intent, "Select file"), 0);
			}
            catch (System.Exception )
			{
				// The platform does not have a file explorer.
			}
		}



		/// <summary>
		/// For FilePicker
		/// </summary>
		protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
		{
			base.OnActivityResult(requestCode, resultCode, data);

			// User canceled.
			if (resultCode == Result.Canceled)
			{
				OnFilePickCancelled();
				// The cancel event is raised with a null sender and null args before the activity
				// closes.
				Finish();
				return;
			}
			// Any failure in here, including a null data intent, raises FilePickCancelled carrying
			// the exception, and finally still finishes the activity.
			try
			{
				
				// Get URI
				var uri = data.Data;
                string path = IOUtil.GetPath(context, uri);
				// When no path can be resolved, a media-store URI is passed on as its full string
				// and any other URI as its path part.
				if (string.IsNullOrEmpty(path))
					path = IOUtil.IsMediaStore(uri.Scheme) ? uri.ToString() : uri.Path;

				// Create FilePickerEventArgs object which contains file name and data
				OnFilePicked(new FilePickerEventArgs(GetFileName(context, uri), path));
			}
			catch (System.Exception ex)
			{
				// Send cancelled with exception
				FilePickCancelled?.Invoke(this, new FilePickerCancelledEventArgs { Exception = ex });
			}
			finally
			{
				Finish();
			}
		}

		/// <summary>
		/// Reads the display-name column; if no row or a blank name comes back, falls back to the
		/// last segment of the URL-decoded URI, so ".../docs%2Freport.pdf" gives "report.pdf".
		/// </summary>
		private string GetFileName(Context context, Android.Net.Uri uri)
		{
			string[] projection = { MediaStore.MediaColumns.DisplayName };
			var cr = context.ContentResolver;
			var name = string.Empty;
			using (ICursor metaCursor = cr.Query(uri, projection, null, null, null))
			{
				if (metaCursor != null)
				{
					try
					{
						if (metaCursor.MoveToFirst())
                        {
							name = metaCursor.GetString(0);
                        }
						
					}
					finally
					{
						metaCursor.Close();
					}
				}
			}

			if (!string.IsNullOrWhiteSpace(name))
				return name;

			return System.IO.Path.GetFileName(WebUtility.UrlDecode(uri.ToString()));
		}

		private static void OnFilePickCancelled()
		{
			FilePickCancelled?.Invoke(null, null);
		}

		private static void OnFilePicked(FilePickerEventArgs args)
		{
			FilePicked?.Invoke(null, args);
		}
	}
}
