/*
 * A pinch sets the content's scale and translation so the point between the fingers stays put. A
 * pan moves the content only while it is zoomed. _x and _y hold the translation at the end of each
 * gesture, so the next pan starts from there.
 */
using System;
using Xamarin.Forms;

namespace waste.chemicals.inspection.app.Controls
{
    /// <summary>
    /// Zooms its content with a pinch, from 1 to 4 times, and pans it while zoomed.
    /// </summary>
    public class PinchToZoomContainer : ContentView
    {
        private double _startScale = 1;
        private double _x;
        private double _y;

        public PinchToZoomContainer()
        {
            var pinch = new PinchGestureRecognizer();
            pinch.PinchUpdated += OnPinchUpdated;
            GestureRecognizers.Add(pinch);

            var pan = new PanGestureRecognizer();
            pan.PanUpdated += OnPanUpdated;
            GestureRecognizers.Add(pan);
        }

        void OnPinchUpdated(object sender, PinchGestureUpdatedEventArgs e)
        {
            switch (e.Status)
            {
                case GestureStatus.Started:
                    _startScale = Content.Scale;
                    // A top-left anchor makes the translation formulas below measure from the
                    // content's top-left corner.
                    Content.AnchorX = 0;
                    Content.AnchorY = 0;
                    break;
                case GestureStatus.Running:
                    // e.Scale is the change since the last update. With Scale 2, _startScale 2 and
                    // e.Scale 1.1, this gives 2 + 0.1 × 2 = 2.2, then limited to between 1 and 4.
                    var scale = Math.Max(1, Math.Min(4, Content.Scale + (e.Scale - 1) * _startScale));
                    var originX = e.ScaleOrigin.X * Width;
                    var originY = e.ScaleOrigin.Y * Height;
                    // Keeps the pinch point fixed. Origin 100, translation 0 and scale going from
                    // 1 to 2 give 100 − 100 × 2 = −100, inside the width-300 range of −300 to 0.
                    Content.TranslationX = Clamp(originX - (originX - Content.TranslationX) * scale / Content.Scale, Width, scale);
                    Content.TranslationY = Clamp(originY - (originY - Content.TranslationY) * scale / Content.Scale, Height, scale);
                    Content.Scale = scale;
                    break;
                case GestureStatus.Completed:
                    _x = Content.TranslationX;
                    _y = Content.TranslationY;
                    break;
            }
        }

        void OnPanUpdated(object sender, PanUpdatedEventArgs e)
        {
            if (Content.Scale <= 1)
                return;

            switch (e.StatusType)
            {
                case GestureStatus.Running:
                    // TotalX counts from the start of this pan, so it is added to the translation
                    // saved when the last gesture ended.
                    Content.TranslationX = Clamp(_x + e.TotalX, Width, Content.Scale);
                    Content.TranslationY = Clamp(_y + e.TotalY, Height, Content.Scale);
                    break;
                case GestureStatus.Completed:
                    _x = Content.TranslationX;
                    _y = Content.TranslationY;
                    break;
            }
        }

        /// <summary>
        /// Limits the translation to between −size × (scale − 1) and 0, so no content edge moves
        /// inside the container; at scale 1 the only value left is 0.
        /// </summary>
        static double Clamp(double translation, double size, double scale) =>
            Math.Min(0, Math.Max(translation, -size * (scale - 1)));
    }
}
