using System;

namespace waste.chemicals.inspection.app.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly when marked
    /// with <see cref="MeansImplicitUseAttribute"/> or <see cref="UsedImplicitlyAttribute"/>.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default is the same as Itself, so a bare attribute marks only the entity and not its
        /// members.
        /// </summary>
        Default = Itself,

        /// <summary>
        /// Itself and Members are separate bits so they can be combined; WithMembers equals 3.
        /// </summary>
        Itself = 1,

        /// <summary>
        /// Members of entity marked with attribute are considered used.
        /// </summary>
        Members = 2,

        /// <summary>
        /// Entity marked with attribute and all its members considered used.
        /// This combination is a shortcut for <c>Itself | Members</c>.
        /// </summary>
        WithMembers = Itself | Members,
    }
}
