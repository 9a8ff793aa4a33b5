/*
 * Declares two parameterless delegate types, for the OnClick and OnUpdate events of
 * _IZCommandEvents, marked for COM type equivalence.
 */
namespace interop.ICApiIronCAD {
    using System.Runtime.InteropServices;

    /// <summary>
    /// With TypeIdentifierAttribute, the runtime treats delegates sharing this scope GUID and
    /// identifier as the same type across assemblies.
    /// </summary>
    [TypeIdentifierAttribute("0C40AF17-BFB7-4746-B9E6-AE387A3FDDEF", "interop.ICApiIronCAD._IZCommandEvents_OnClickEventHandler")]
    public delegate void _IZCommandEvents_OnClickEventHandler();
    
    [TypeIdentifierAttribute("0C40AF17-BFB7-4746-B9E6-AE387A3FDDEF", "interop.ICApiIronCAD._IZCommandEvents_OnUpdateEventHandler")]
    public delegate void _IZCommandEvents_OnUpdateEventHandler();
}
