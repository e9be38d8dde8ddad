/*
 * Shows a tool result's three rates as text. InitView finds the three TextViews in the inflated
 * layout and keeps them in fields. CreateBinding binds each field's Text to the matching rate of
 * ToolsResultViewModel through RateToTextValueConverter, so it depends on InitView having filled
 * the fields first.
 */
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Tools;
using EvbeNex.Droid.Converters;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Tools
{
    /// <summary>The tool's result: ADG, DFI and FCR each with its rate, and asking support about it.</summary>
    public class ToolsResultView : ChildDetailView
    {
        private TextView _adgRate;
        private TextView _dfiRate;
        private TextView _fcrRate;

        protected override int LayoutId => Resource.Layout.ToolsResultView;

        protected override void InitView(View view)
        {
            _adgRate = view.FindViewById<TextView>(Resource.Id.adgRate);
            _dfiRate = view.FindViewById<TextView>(Resource.Id.dfiRate);
            _fcrRate = view.FindViewById<TextView>(Resource.Id.fcrRate);
        }

        protected override void CreateBinding()
        {
            // All three bindings take effect together at Apply; a Bind added after Apply would not
            // be applied.
            var set = this.CreateBindingSet<ToolsResultView, ToolsResultViewModel>();
            set.Bind(_adgRate).For(v => v.Text).To(vm => vm.ADGRate).WithConversion<RateToTextValueConverter>();
            set.Bind(_dfiRate).For(v => v.Text).To(vm => vm.DFIRate).WithConversion<RateToTextValueConverter>();
            set.Bind(_fcrRate).For(v => v.Text).To(vm => vm.FCRRate).WithConversion<RateToTextValueConverter>();
            set.Apply();
        }
    }
}
