/*
 * Extends a cached image so that single and double taps each raise a C# event and then run a
 * bindable command. The constructor attaches two tap recognizers, each routed through a virtual
 * method that subclasses can override. Tag is a bindable slot for any object, and the class itself
 * never reads it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using FFImageLoading.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    public class CustomImage : CachedImage
    {
        public CustomImage()
        {
            // The single-tap recognizer keeps the default of one tap, and both recognizers stay
            // attached for the control's lifetime.
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, args) =>
            {
                OnTapped();
            };

            GestureRecognizers.Add(tapGestureRecognizer);

            // A separate recognizer that needs two taps drives the double-tap path, so each
            // gesture has its own event and command.
            var doubleTapGestureRecognizer = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 2
            };

            doubleTapGestureRecognizer.Tapped += (sender, args) =>
            {
                OnDoubleTapped();
            };
            
            GestureRecognizers.Add(doubleTapGestureRecognizer);
        }
        
        #region BindableProperty

        public static readonly BindableProperty TagProperty =
            BindableProperty.Create(nameof(Tag), typeof(object), typeof(CustomImage), default(object));
        
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomImage), default(ICommand));

        public static readonly BindableProperty DoubleCommandProperty =
            BindableProperty.Create(nameof(DoubleCommand), typeof(ICommand), typeof(CustomImage), default(ICommand));

        #endregion

        #region Public Members

        public event EventHandler Tapped;
        public event EventHandler DoubleTapped;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        
        public ICommand DoubleCommand
        {
            get { return (ICommand)GetValue(DoubleCommandProperty); }
            set { SetValue(DoubleCommandProperty, value); }
        }

        public object Tag
        {
            get { return GetValue(TagProperty); }
            set { SetValue(TagProperty, value); }
        }
        
        #endregion

        #region Protected Methods

        /// <summary>
        /// Raises Tapped first and then runs Command with a null parameter; when either one is
        /// unset, that step is skipped.
        /// </summary>
        protected virtual void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);

            Command?.Execute(null);
        }

        /// <summary>
        /// Mirrors OnTapped for the double-tap recognizer, using DoubleTapped and DoubleCommand in
        /// the same order.
        /// </summary>
        protected virtual void OnDoubleTapped()
        {
            DoubleTapped?.Invoke(this, EventArgs.Empty);

            DoubleCommand?.Execute(null);
        }

        #endregion
    }
}
