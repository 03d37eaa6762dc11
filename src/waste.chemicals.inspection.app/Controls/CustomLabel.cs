/*
 * Adds tap handling to a label: the constructor sets up one tap recognizer that calls the virtual
 * OnTapped, which raises the Tapped event and then executes the bindable Command.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    public class CustomLabel : Label
    {
        public CustomLabel()
        {
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += (sender, args) => OnTapped();

            GestureRecognizers.Add(tapGestureRecognizer);
        }
        
        #region BindableProperty

        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CustomLabel), default(ICommand));

        #endregion

        #region Public Members

        public event EventHandler Tapped;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        #endregion
        
        #region Protected Methods
            
        /// <summary>
        /// Event handlers run before the command, and the command receives a null parameter; a null
        /// command or an event with no subscribers is skipped.
        /// </summary>
        protected virtual void OnTapped()
        {
            Tapped?.Invoke(this, EventArgs.Empty);

            Command?.Execute(null);
        }

        #endregion
    }
}
