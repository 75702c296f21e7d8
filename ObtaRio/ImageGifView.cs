/*
 * Plays the loading.gif file from Resource\Imgs under the application base folder once the element
 * is loaded, sized to ImageWidth and ImageHeight and stretched to fill. Unless IsOncePlay is set,
 * each end of playback rewinds and replays, so the animation loops.
 */
using Torvavan.Common;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaRio
{
    public class ImageGifView : MediaElement
    {
        public ImageGifView()
        {
            this.Loaded += ImageGifView_Loaded;
        }

       public string ImageSource { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        public double ImageWidth { get; set; }

        /// <summary>
        /// 高度
        /// </summary>
        public double ImageHeight { get; set; }

        /// <summary>
        /// 是否单次播放
        /// </summary>
        public bool IsOncePlay { get; set; }

        private void ImageGifView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                var strPath = AppDomain.CurrentDomain.SetupInformation.ApplicationBase + "Resource\\Imgs\\" + "loading.gif";
                // When the file is absent, the element stays empty and nothing is logged.
                if (File.Exists(strPath))
                {
                    Source = new Uri(strPath, UriKind.Absolute);
                    Width = ImageWidth;
                    Height = ImageHeight;
                    // Manual behaviour is what lets the Play call below start and restart playback
                    // from code.
                    LoadedBehavior = MediaState.Manual;
                    Stretch = Stretch.Fill;
                    Play();
                    // Looping is wired only after playback has started, so with IsOncePlay true
                    // the clip plays once.
                    if (!IsOncePlay) MediaEnded += ImageGifView_MediaEnded;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }

        private void ImageGifView_MediaEnded(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                if (sender is MediaElement mediaElement)
                {
                    // Rewinding to one millisecond and playing again is what produces the loop.
                    mediaElement.Position = TimeSpan.FromMilliseconds(1);
                    mediaElement.Play();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(MethodInfo.GetCurrentMethod().Name, ex);
            }
        }
    }
}
