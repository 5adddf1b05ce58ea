using System;
using Xamarin.Forms;

namespace FormsVideoLibrary
{
    /// <summary>
    /// Plays a video in the page. Playing is the platform renderer's part: it learns of Play()
    /// through PlayRequested and plays the Source.
    /// </summary>
    public class VideoPlayer : View
    {
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(VideoSource), typeof(VideoPlayer), null);

        public VideoSource Source
        {
            get { return (VideoSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public event EventHandler PlayRequested;

        public void Play()
        {
            PlayRequested?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Where a VideoPlayer's video comes from.
    /// </summary>
    public class VideoSource
    {
        public string Uri { get; private set; }

        public static VideoSource FromUri(string uri)
        {
            return new VideoSource { Uri = uri };
        }
    }
}
