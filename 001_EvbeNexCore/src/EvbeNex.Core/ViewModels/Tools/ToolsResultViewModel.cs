/*
 * Shows the outcome of a tool calculation. Prepare copies the calculated numbers from a ToolParam
 * and looks up the product by id. The *Value properties round and format those numbers for
 * display. The three Rate properties compare each raw number with the product's min/max bounds.
 * Prepare must run before any value or rate is read. The support command lets end users open the
 * question screen carrying this product.
 */
using System;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;


namespace EvbeNex.Core.ViewModels.Tools
{
    public class ToolsResultViewModel : ChildDetailViewModel<ToolParam>
    {
        /// <summary>
        /// Looked up in Prepare and treated as possibly null everywhere: FoodUsedValue then shows
        /// "-" and every rate returns None.
        /// </summary>
        private ProductDto _product;

        /// <summary>
        /// Raw values from ToolParam, kept unrounded so the rates compare exact numbers; rounding
        /// happens only in the *Value strings.
        /// </summary>
        private float _adg;
        private float _dfi;
        private float _fcr;
        private float _numberOfExperimentDates;
        private float _averageWeightStart;
        private float _averageWeightEnd;
        private float _totalWeightGain;

        public ToolsResultViewModel()
        {
            SupportCommand = new MvxCommand(OnSupportCommand);
        }

        public string ADG => Strings[nameof(ADG)];

        public string DFI => Strings[nameof(DFI)];

        public string FCR => Strings[nameof(FCR)];

        /// <summary>
        /// Label variants reuse the same string keys as the plain names, with a colon appended.
        /// </summary>
        public string ADGLabel => Strings[nameof(ADG)] + ":";

        public string DFILabel => Strings[nameof(DFI)] + ":";

        public string FCRLabel => Strings[nameof(FCR)] + ":";

        public string ADGDescribe => Strings[nameof(ADGDescribe)];

        public string DFIDescribe => Strings[nameof(DFIDescribe)];

        public string FCRDescribe => Strings[nameof(FCRDescribe)];

        public string FoodUsed => Strings[nameof(FoodUsed)];

        public string NumberOfExperimentDates => Strings[nameof(NumberOfExperimentDates)];

        public string AverageWeightStart => Strings[nameof(AverageWeightStart)];

        public string AverageWeightEnd => Strings[nameof(AverageWeightEnd)];

        public string TotalWeightGain => Strings[nameof(TotalWeightGain)];

        public string DayUnit => Strings[nameof(DayUnit)];

        public string WeightUnit => Strings[nameof(WeightUnit)];

        public string Support => Strings[nameof(Support)];

        /// <summary>
        /// Math.Round on a float uses the double overload, which rounds midpoints to even, so 812.5
        /// gives "812" and 813.5 gives "814". ToString follows the current culture's number format.
        /// </summary>
        public string ADGValue => Math.Round(_adg, 0).ToString() ?? "";

        /// <summary>
        /// Two decimals, e.g. 1.234 becomes "1.23".
        /// </summary>
        public string DFIValue => Math.Round(_dfi, 2).ToString() ?? "";

        public string FCRValue => Math.Round(_fcr, 2).ToString() ?? "";

        public string FoodUsedValue => _product == null ? "-" : _product.Name;

        public string NumberOfExperimentDatesValue => Math.Round(_numberOfExperimentDates, 0).ToString() ?? "";

        public string AverageWeightStartValue => Math.Round(_averageWeightStart, 2).ToString() ?? "";

        public string AverageWeightEndValue => Math.Round(_averageWeightEnd, 2).ToString() ?? "";

        public string TotalWeighGaintValue => Math.Round(_totalWeightGain, 2).ToString() ?? "";

        /// <summary>
        /// Higher is better: above MaxAdg is VeryGood, below MinAdg is NeedToImprove, and values
        /// equal to either bound count as Good. With bounds 600 and 800, 850 is VeryGood, 800 is
        /// Good and 550 is NeedToImprove.
        /// </summary>
        public Rate ADGRate
        {
            get
            {
                // Both bounds must be present; the null-conditional also covers a missing product.
                if (_product?.MaxAdg == null || _product.MinAdg == null)
                    return Rate.None;

                if (_adg > _product.MaxAdg)
                    return Rate.VeryGood;

                if (_adg < _product.MinAdg)
                    return Rate.NeedToImprove;

                return Rate.Good;
            }
        }

        public Rate DFIRate
        {
            get
            {
                if (_product?.MaxDfi == null || _product.MinDfi == null)
                    return Rate.None;

                if (_dfi > _product.MaxDfi)
                    return Rate.VeryGood;

                if (_dfi < _product.MinDfi)
                    return Rate.NeedToImprove;

                return Rate.Good;
            }
        }

        /// <summary>
        /// Reversed compared with ADG and DFI, since lower is better here. With bounds 1.5 and 2.0,
        /// 1.4 is VeryGood, 2.0 is Good and 2.3 is NeedToImprove.
        /// </summary>
        public Rate FCRRate
        {
            get
            {
                if (_product?.MaxFcr == null || _product.MinFcr == null)
                    return Rate.None;

                if (_fcr < _product.MinFcr)
                    return Rate.VeryGood;

                if (_fcr > _product.MaxFcr)
                    return Rate.NeedToImprove;

                return Rate.Good;
            }
        }

        public MvxCommand SupportCommand { set; get; }

        /// <summary>
        /// Only the EndUser role may send; any other role gets a message and nothing navigates.
        /// </summary>
        private void OnSupportCommand()
        {
            if (DataModel.CurrentUser.Role != Shared.Enums.UserRole.EndUser)
            {
                MasterViewModel.Instance.ShowMessage(Strings["SendSupportAsSupporterError"]);
                return;
            }

            // Records the origin in the shared DataModel before navigating, then passes the
            // product, which may be null.
            DataModel.JumpFromToQuestionView = JumpFromToQuestionView.ToolsResultView;
            NavigationService.Navigate<QuestionNewViewModel, ProductDto>(_product);
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// The _experimentalDays field feeds the number-of-dates value.
        /// </summary>
        public override void Prepare(ToolParam parameter)
        {
            _adg = parameter.adg;
            _dfi = parameter.dfi;
            _fcr = parameter.fcr;
            _numberOfExperimentDates = parameter._experimentalDays;
            _averageWeightStart = parameter.averageWeightStart;
            _averageWeightEnd = parameter.averageWeightEnd;
            _totalWeightGain = parameter.totalWeightGain;
            _product = DataModel.GetProductById(parameter.productId);
        }

        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle(Strings["Result"].ToUpper(), false);
        }
    }

    /// <summary>
    /// Plain carrier for the calculated numbers and the product id, handed through navigation into
    /// Prepare.
    /// </summary>
    public class ToolParam
    {
        public float adg;
        public float dfi;
        public float fcr;
        public float _experimentalDays;
        public float averageWeightStart;
        public float averageWeightEnd;
        public float totalWeightGain;
        public Guid productId;

    }
}
