/*
 * Lets the requester rate an answered question, updating the rating at once and restoring the
 * stored value if the service call fails.
 */
namespace EvbeNex.Core.ViewModels.Support
{
    using System;
    using MvvmCross.Commands;

    using Base;
    using Services.Inteface;
    using Shared.Enums;

    public class QuestionDetailsUserViewModel : QuestionDetailsBaseModel
    {
        public QuestionDetailsUserViewModel(ISupportService supportService) : base(supportService)
        {
            VoteCommand = new MvxCommand<int>(OnVoteCommand);
        }

        #region Commands

        public MvxCommand<int> VoteCommand { get; private set; }

        private async void OnVoteCommand(int rating)
        {
            // A null request also fails this check, so rating is refused with a message unless the
            // request is Answered.
            if (SupportRequest?.Status != SupportStatus.Answered)
            {
                MasterViewModel.Instance.ShowMessage(Strings["CannotRating"]);
                return;
            }
            // The command parameter is zero-based: a parameter of 2 stores rating 3.
            RatingValue = rating + 1;
            var result = await SupportService.UpdateQuestionRating(SupportRequest.Id, RatingValue);
            if (result)
            {
                SupportRequest.Rating = RatingValue;
            }
            else
            {
                // On failure the displayed rating reverts to the last value saved on the request.
                RatingValue = SupportRequest.Rating;
            }
        }
        #endregion
    }
}
