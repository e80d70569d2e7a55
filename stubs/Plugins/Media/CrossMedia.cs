// Stand-in for Plugin.Media (a device API, not served): the camera returns the file that the
// phone stand-in gave for the next photo, or null (cancelled) when none was given.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static MediaImplementation Current { get; set; } = new MediaImplementation();
    }

    public class MediaImplementation
    {
        /// <summary>The file the camera returns at the next photo.</summary>
        public string NextPhotoPath { get; set; }

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var path = NextPhotoPath;
            NextPhotoPath = null;
            return Task.FromResult(path == null ? null : new MediaFile(() => File.OpenRead(path)));
        }
    }
}
