/*
 * Adds pan and zoom to a Canvas by editing one MatrixTransform that is set as the canvas's
 * RenderTransform. Pressing a mouse button captures the mouse, moving while captured shifts the
 * matrix offset, and releasing the button ends the drag. The mouse wheel scales the same matrix
 * around the pointer, optionally only while ModifierKey is held.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Views.Behaviors
{
    public class ZoomingBehavior : Behavior<Canvas>
    {
        private TransformGroup _transforms;
        private MatrixTransform _matrixTransform;

        /// <summary>
        /// When null, the wheel always zooms; when set, wheel events are ignored unless this key is
        /// held down.
        /// </summary>
        public Key? ModifierKey { get; set; }

        protected override void OnAttached()
        {
            _transforms = new TransformGroup();
            _matrixTransform = new MatrixTransform();
            _transforms.Children.Add(_matrixTransform);
            AssociatedObject.RenderTransform = _transforms;

            AssociatedObject.MouseWheel += AssociatedObject_MouseWheel;
            AssociatedObject.MouseDown += AssociatedObject_MouseDown;
            AssociatedObject.MouseUp += AssociatedObject_MouseUp;
            AssociatedObject.MouseMove += AssociatedObject_MouseMove;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseWheel -= AssociatedObject_MouseWheel;
            AssociatedObject.MouseDown -= AssociatedObject_MouseDown;
            AssociatedObject.MouseUp -= AssociatedObject_MouseUp;
            AssociatedObject.MouseMove -= AssociatedObject_MouseMove;
        }

        private void AssociatedObject_MouseUp(object sender, MouseButtonEventArgs e)
        {
            AssociatedObject.ReleaseMouseCapture();
        }

        /// <summary>
        /// Capture is taken for any button, so moves outside the canvas still reach MouseMove,
        /// which pans only while capture is held.
        /// </summary>
        private void AssociatedObject_MouseDown(object sender, MouseButtonEventArgs e)
        {
            AssociatedObject.CaptureMouse();
        }

        private void AssociatedObject_MouseMove(object sender, MouseEventArgs e)
        {
            if (!AssociatedObject.IsMouseCaptured)
                return;

            MatrixTransform matrixTransform = _matrixTransform;
            if (matrixTransform == null)
                return;

            System.Windows.Media.Matrix matrix = matrixTransform.Matrix;

            // The pointer's canvas-space position, minus the current translation and its position
            // in the parent, is added to the matrix as a translation.
            double offsetX = e.GetPosition(AssociatedObject).X - matrix.OffsetX - e.GetPosition(
                AssociatedObject.Parent as FrameworkElement).X;
            double offsetY = e.GetPosition(AssociatedObject).Y - matrix.OffsetY - e.GetPosition(
                AssociatedObject.Parent as FrameworkElement).Y;
            matrix.Translate(offsetX, offsetY);
            matrixTransform.Matrix = matrix;
            e.Handled = true;
        }

        private void AssociatedObject_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if ((!ModifierKey.HasValue || !Keyboard.IsKeyDown(ModifierKey.Value)) &&
                ModifierKey.HasValue)
            {
                return;
            }

            MatrixTransform matrixTransform = _matrixTransform;
            if (matrixTransform == null)
                return;

            Point position = e.GetPosition(AssociatedObject);
            // Each wheel event scales by 1.1 to zoom in or by 1/1.1 (about 0.909) to zoom out,
            // whatever the size of Delta.
            double delta = e.Delta > 0 ? 1.1 : 1.0 / 1.1;

            System.Windows.Media.Matrix matrix = matrixTransform.Matrix;
            // Scaling about the pointer keeps the point under it fixed: from identity, zooming in
            // at (100,50) gives offsets of (-10,-5).
            matrix.ScaleAt(delta, delta, position.X, position.Y);


            // Zooming out until both offsets are non-negative snaps back to identity; from
            // identity, zooming out at (100,50) would give offsets of about (9.1,4.5), so the view
            // stays at identity.
            if (matrix.OffsetX >= 0d && matrix.OffsetY >= 0d && delta < 1)
            {
                matrix = new System.Windows.Media.Matrix();
            }

            matrixTransform.Matrix = matrix;
            e.Handled = true;
        }
    }
}
