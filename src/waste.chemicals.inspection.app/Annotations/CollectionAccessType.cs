using System;

namespace waste.chemicals.inspection.app.Annotations
{
    /// <summary>
    /// Specifies type of the collection access. <see cref="CollectionAccessAttribute"/> uses this information when its interpreting
    /// contracts. <see cref="None"/> value is used by default.
    /// </summary>
    [Flags]
    public enum CollectionAccessType
    {
        /// <summary>
        /// Method does not use or modify content of the collection.
        /// </summary>
        None = 0x0,

        /// <summary>
        /// Method only reads content of the collection but does not modify it.
        /// </summary>
        Read = 0x1,

        /// <summary>
        /// Method can change content of the collection but does not add new elements.
        /// </summary>
        ModifyExistingContent = 0x2,

        /// <summary>
        /// Method can add new elements to the collection.
        /// </summary>
        UpdatedContent = 0x6,
    }
}
