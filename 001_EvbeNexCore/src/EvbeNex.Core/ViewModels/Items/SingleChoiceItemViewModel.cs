/*
 * Models one option of a single-choice list. A click marks the option selected and raises Clicked,
 * and the generic subclass attaches a typed value to the option.
 */
using System;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Single choice item view model
    /// </summary>
    public class SingleChoiceItemViewModel : BaseItemViewModel
    {
        public event EventHandler<bool> Clicked;
        
        private string _name;
        public string Name
        {
            get => _name;
            set => this.SetProperty(ref _name, value);
        }

        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => this.SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// A click only ever selects, so Clicked always carries true. This class never clears
        /// IsSelected, so deselecting the other options is left to whatever handles Clicked.
        /// </summary>
        protected override void OnItemClick()
        {
            IsSelected = true;
            Clicked?.Invoke(this, IsSelected);
        }
    }
    
    /// <summary>
    /// Single choice item view model
    /// </summary>
    public class SingleChoiceItemViewModel<T> : SingleChoiceItemViewModel
    {
        public T Value { get; private set; }

        /// <summary>
        /// The values are set through the properties, so change notifications are raised even
        /// during construction.
        /// </summary>
        public SingleChoiceItemViewModel(string name, T value, bool isSelected = false)
        {
            Name = name;
            Value = value;
            IsSelected = isSelected;
        }
    }
}
