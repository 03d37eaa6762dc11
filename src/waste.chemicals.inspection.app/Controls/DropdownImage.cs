/*
 * Rotates an image to 180 degrees when its bindable IsExpanded flag turns true and back to 0 when
 * it turns false, with the property's change callback starting each animation.
 */
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    public class DropdownImage : Image
    {
        private static void IsExpandedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (oldValue == newValue)
                return;

            (bindable as DropdownImage)?.Animate();
        }

        /// <summary>
        /// Reads the already-updated IsExpanded value, so setting true animates Rotation from 0 to
        /// 180 and setting false animates it from 180 back to 0, both under one shared animation
        /// name.
        /// </summary>
        private void Animate()
        {
            if (IsExpanded)
            {
                this.Animate("IsExpanded", d => Rotation = d, 0d, 180d);
            }
            else
            {
                this.Animate("IsExpanded", d => Rotation = d, 180d, 0d);
            }
        }

        #region BindableProperty

        public static readonly BindableProperty IsExpandedProperty =
            BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(DropdownImage), default(bool), BindingMode.OneWay, default, IsExpandedPropertyChanged);

        #endregion

        #region Public Members

        public bool IsExpanded
        {
            get { return (bool)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        #endregion
    }
}
