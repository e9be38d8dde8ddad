/*
 * Android detail views for a single question that show its rating as five checkboxes, bound
 * one-way from the view model's RatingValue through AnswerVotedValue. The base view looks up the
 * sender-info and answer-result containers and the rating boxes in InitView. The supporter variant
 * then inflates extra bound layouts into those containers, and the user variant adds nothing.
 * Dispose releases the looked-up views and clears the fields.
 */
using EvbeNex.Droid.Views.Base;
using Android.Widget;
using Android.Views;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Support;

namespace EvbeNex.Droid.Views.Support
{
    public class QuestionDetailsSupporterView : QuestionDetailsView
    {
        protected override void InitView(View view)
        {
            // Must run first, because it assigns SenderInfoLayout and AnswerResultLayout, which
            // the next lines add children to.
            base.InitView(view);
            SenderInfoLayout.AddView(this.BindingInflate(Resource.Layout.SupporterInfo, null));
            AnswerResultLayout.AddView(this.BindingInflate(Resource.Layout.AnswerResultLayout, null));
            AnswerResultLayout.BringToFront();
        }
    }

    public class QuestionDetailsUserView : QuestionDetailsView { }

    public class QuestionDetailsView : ChildDetailView
    {
        protected CheckBox[] LstRates;

        protected LinearLayout SenderInfoLayout;
        protected LinearLayout AnswerResultLayout;

        protected override int LayoutId => Resource.Layout.QuestionDetailsView;
        private int _answerVotedValue;
        /// <summary>
        /// Checks the first value boxes and clears the rest: 3 checks boxes 0 to 2 and clears 3 and
        /// 4, 0 or less clears all, and 5 or more checks all. LstRates must already be set by
        /// InitView, otherwise the setter throws.
        /// </summary>
        public int AnswerVotedValue
        {
            get { return _answerVotedValue; }
            set
            {
                _answerVotedValue = value;
                for (var i = 0; i < LstRates.Length; i++)
                {
                    LstRates[i].Checked = i < value;
                }
            }
        }

        protected override void InitView(View view)
        {
            SenderInfoLayout = (LinearLayout)view.FindViewById(Resource.Id.senderInfoLayout);
            AnswerResultLayout = (LinearLayout)view.FindViewById(Resource.Id.answerResultLayout);

            var rate1 = (CheckBox)view.FindViewById(Resource.Id.rating1);
            var rate2 = (CheckBox)view.FindViewById(Resource.Id.rating2);
            var rate3 = (CheckBox)view.FindViewById(Resource.Id.rating3);
            var rate4 = (CheckBox)view.FindViewById(Resource.Id.rating4);
            var rate5 = (CheckBox)view.FindViewById(Resource.Id.rating5);
            // Order matters, because AnswerVotedValue treats index i as the (i+1)th star.
            LstRates = new [] {rate1, rate2, rate3, rate4, rate5};
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<QuestionDetailsView, QuestionDetailsBaseModel>();
            set.Bind(this)
                .For(v => v.AnswerVotedValue)
                .To(vm => vm.RatingValue);

            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // Each field is nulled after release so that a second Dispose call skips it.
            if (AnswerResultLayout != null)
            {
                AnswerResultLayout.Dispose();
                AnswerResultLayout = null;
            }

            if (SenderInfoLayout != null)
            {
                SenderInfoLayout.Dispose();
                SenderInfoLayout = null;
            }

            if (LstRates != null)
            {
                LstRates.DisposeIfDisposable();
                LstRates = null;
            }

            base.Dispose(disposing);
            System.GC.Collect();
        }
    }
}
