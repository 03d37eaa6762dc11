/*
 * Internal callback signature taking one untyped state object, returning nothing.
 */
namespace waste.chemicals.inspection.app.Helpers {
    #region TimerCallback

    internal delegate void TimerCallback (object state);

    #endregion
}
