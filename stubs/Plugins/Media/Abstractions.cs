// Stand-in for Plugin.Media.Abstractions: the photo options and the file a photo returns.
using System;
using System.IO;

namespace Plugin.Media.Abstractions
{
    public class StoreCameraMediaOptions
    {
    }

    public class MediaFile
    {
        private readonly Func<Stream> _streamGetter;

        public MediaFile(Func<Stream> streamGetter)
        {
            _streamGetter = streamGetter;
        }

        public Stream GetStream()
        {
            return _streamGetter();
        }
    }
}
