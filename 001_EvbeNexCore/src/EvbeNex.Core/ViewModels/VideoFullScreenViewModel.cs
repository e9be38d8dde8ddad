/*
 * Holds the YouTube id passed in through navigation so the bound view can read it; only Prepare
 * sets it.
 */
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels
{
public class VideoFullScreenViewModel : MvxViewModel<string>
    {  
        private string _youtubeId;
        public string YoutubeId
        {
            get => _youtubeId;
            private set
            {
                _youtubeId = value;
                RaisePropertyChanged(() => YoutubeId);
            }
        }

        public override void Prepare(string youtubeId)
        {
            YoutubeId = youtubeId;
        }
    }
}
