/*
 * Internal contract for objects with a readable, settable expanded flag.
 */
using System;

namespace waste.chemicals.inspection.app.Interfaces {

   #region IExpandable

   interface IExpandable {
      Boolean IsExpanded { get; set; }
   }

   #endregion
}
