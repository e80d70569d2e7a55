using System.IO;

namespace LorraLia.Carsharing.Mobile.Portable.Models
{
    /// <summary>
    /// The picture a picker returns.
    /// </summary>
    public class ImageTaskContainer
    {
        public Stream Stream { get; set; }
    }
}
