/*
 * Declares managed views of a COM component so .NET code can call it: a dual interface whose
 * methods pass indexes, lengths, angles and other values in and read results back through out
 * parameters, an IDispatch-only interface of four parameterless event methods, and a delegate type
 * for each of those events. No logic runs here. The runtime builds the call stubs from the
 * attributes, so the GUIDs, DispIds and parameter lists must agree with the component's type
 * library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace interop.optimal1dx
{
	#pragma warning disable 1591

	// Interface used to access a COM object
	[ComImport, TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
	[Guid("58f02b9e-f785-41ee-b1c4-0142e391e883")]
	public interface ICut1DX
	{
		/// <summary>
		/// The interface is dual and declares no InterfaceType, so the runtime calls through the
		/// vtable in declaration order. Inserting, removing or reordering members changes which
		/// native method each call reaches, and DispIds serve only late-bound IDispatch callers.
		/// These methods are declared void without PreserveSig, so a failing HRESULT is thrown as
		/// an exception.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(2)]
		void Start();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(3)]
		void Stop();

		/// <summary>
		/// SetDemandPiece, SetDemandPiece2 and SetDemandPiece3 share the leading arguments:
		/// SetDemandPiece2 adds Utility, and SetDemandPiece3 then adds Priority. The matching Get
		/// methods return those values through out parameters in the same order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(6)]
		void SetDemandPiece([In] int Index, [In] int Length, [In] double Angle1, [In] double Angle2, [In] int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(7)]
		void GetDemandPiece([In] int Index, out int Length, out double Angle1, out double Angle2, out int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(8)]
		void DemandPieceUtilized([In] int Index, out int BarIndex, out int DemandExternalID, out int RepositoryIndex,
			out int RepositoryExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(12)]
		void GetUtilizedDemandPiece([In] int BarIndex, [In] int PieceIndex, out int RepositoryIndex, out int DemandIndex, out int OxRotated, out int OyRotated, out int OzRotated, out int RepositoryExternalID, out int DemandExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(16)]
		void SetRepositoryPiece([In] int Index, [In] int Length, [In] int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(17)]
		void GetRepositoryPiece([In] int Index, out int Length, out int ExternalID);

		/// <summary>
		/// GetWaste, GetCost, GetUtility and GetNumberOfUtilizedDemandPieces share one shape: a
		/// BarIndex in, one value out, then RepositoryIndex and RepositoryExternalID outputs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(19)]
		void GetWaste([In] int BarIndex, out double Waste, out int RepositoryIndex, out int RepositoryExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(23)]
		void GetNumberOfUtilizedDemandPieces([In] int BarIndex, out int NoUtilized, out int RepositoryIndex, out int RepositoryExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(28)]
		void RepositoryPieceUtilized([In] int Index, out int BarIndex, out int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(30)]
		void GetUtilizedRepositoryPiece([In] int BarIndex, out int RepositoryIndex, out int RepositoryExternalID);

		/// <summary>
		/// Extends SetRepositoryPiece with Cost and Priority placed between Length and ExternalID,
		/// and GetRepositoryPiece2 reads them back in that order.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(34)]
		void SetRepositoryPiece2([In] int Index, [In] int Length, [In] double Cost, [In] int Priority, [In] int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(35)]
		void GetRepositoryPiece2([In] int Index, out int Length, out double Cost, out int Priority, out int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(36)]
		void GetCost([In] int BarIndex, out double Cost, out int RepositoryIndex, out int RepositoryExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(41)]
		void SetDemandPiece2([In] int Index, [In] int Length, [In] double Angle1, [In] double Angle2, [In] double Utility, [In] int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(42)]
		void GetDemandPiece2([In] int Index, out int Length, out double Angle1, out double Angle2, out double Utility, out int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(44)]
		void GetUtility([In] int BarIndex, out double Utility, out int RepositoryIndex, out int RepositoryExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(45)]
		void SetDemandPiece3([In] int Index, [In] int Length, [In] double Angle1, [In] double Angle2, [In] double Utility, [In] int Priority, [In] int ExternalID);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(46)]
		void GetDemandPiece3([In] int Index, out int Length, out double Angle1, out double Angle2, out double Utility, out int Priority, out int ExternalID);

		/// <summary>
		/// dt, dw and dc each take an index and return one double, while dupl and dusl follow the
		/// same pattern with an int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(47)]
		void dt([In] int i, out double t);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(48)]
		void dw([In] int i, out double w);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(49)]
		void dc([In] int i, out double c);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(50)]
		void dupl([In] int i, out int upl);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(51)]
		void dusl([In] int i, out int usl);

		/// <summary>
		/// FileName is marshalled as a BSTR. The three Save arguments are plain ints rather than
		/// bool, so callers pass integer values.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall), DispId(52)]
		void SaveToFile([MarshalAs(UnmanagedType.BStr), In] string FileName, [In] int SaveInputData,
			[In] int SaveParameters, [In] int SaveResults);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(53)]
		void LoadFromFile();

		[MethodImpl(MethodImplOptions.InternalCall), DispId(56)]
		void SetRepositoryRange([In] int MinimumLength, [In] int MaximumLength, [In] int Step);

		[MethodImpl(MethodImplOptions.InternalCall), DispId(57)]
		void GetRepositoryRange(out int MinimumLength, out int MaximumLength, out int Step);
	}

	/// <summary>
	/// The delegates are hidden from COM and take no arguments, matching the parameterless event
	/// methods. Each name ends with the event method it corresponds to.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ICut1DXEvents_OnAfterLengthSearchedEventHandler();

	/// <summary>
	/// This interface is IDispatch-only, so calls on it go through Invoke by DispId rather than by
	/// member position, and DispIds 1 to 4 must match the component's definitions.
	/// </summary>
	[ComImport]
	[Guid("35bf57fc-1e27-482e-989c-e1c2839c5240")]
	[TypeLibType(TypeLibTypeFlags.FDispatchable)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface _ICut1DXEvents
	{
		/// <summary>
		/// PreserveSig keeps each signature as written instead of mapping it to an HRESULT return.
		/// </summary>
		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(1)]
		void OnAfterLengthSearched();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(2)]
		void OnNewStrategy();

		[MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(3)]
		void OnFinish();

		[DispId(4), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
		void OnNewBar();
	}

	[ComVisible(false)]
	public delegate void _ICut1DXEvents_OnFinishEventHandler();

	[ComVisible(false)]
	public delegate void _ICut1DXEvents_OnNewBarEventHandler();

	/// <summary>
	/// Together with the delegates above, this gives one delegate for each of the four
	/// _ICut1DXEvents methods.
	/// </summary>
	[ComVisible(false)]
	public delegate void _ICut1DXEvents_OnNewStrategyEventHandler();

	#pragma warning restore 1591
}
