/*
 * Exposes a native COM component to .NET code. Cut1DXClass forwards each of its method calls to
 * the native object registered under its Guid, and _ICut1DXEvents_SinkHelper receives that
 * object's four parameterless callbacks and relays each one to a delegate field. Inputs go in
 * through indexed Set calls for demand and repository pieces, and matching Get calls read them
 * back. Start and Stop control a run, and results are read per bar index through out parameters.
 * The callbacks carry no arguments, so any data a handler needs must be queried from the component
 * while handling the callback or after it.
 */
namespace interop.optimal1dx
{
    
    
    /// <summary>
    /// FHidden keeps the sink out of type-library browsing. ClassInterfaceType.None means COM sees
    /// the sink only through _ICut1DXEvents and not through a generated class interface.
    /// </summary>
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _ICut1DXEvents_SinkHelper : global::interop.optimal1dx._ICut1DXEvents
    {
        
        /// <summary>
        /// OnAfterLengthSearched invokes this field. A null value means nobody is listening, so the
        /// callback does nothing. C# delegates are multicast, so one field can fan out to several
        /// combined handlers.
        /// </summary>
        public _ICut1DXEvents_OnAfterLengthSearchedEventHandler m_OnAfterLengthSearchedDelegate;
        
        /// <summary>
        /// Relayed by OnNewStrategy under the same null-means-ignore rule as the field above.
        /// </summary>
        public _ICut1DXEvents_OnNewStrategyEventHandler m_OnNewStrategyDelegate;
        
        /// <summary>
        /// Relayed by OnFinish. A handler here is the place to read results through the per-bar
        /// getters, since the callback itself passes nothing.
        /// </summary>
        public _ICut1DXEvents_OnFinishEventHandler m_OnFinishDelegate;
        
        /// <summary>
        /// Relayed by OnNewBar. It uses the same rule as the other three fields.
        /// </summary>
        public _ICut1DXEvents_OnNewBarEventHandler m_OnNewBarDelegate;

        /// <summary>
        /// The constructor sets this to zero. None of the sink's callback methods read or change
        /// it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Implements the event interface method. The null check makes an unsubscribed event a
        /// no-op rather than a NullReferenceException thrown back across the COM boundary.
        /// </summary>
        public void OnAfterLengthSearched()
        {
            if ((m_OnAfterLengthSearchedDelegate != null))
            {
                m_OnAfterLengthSearchedDelegate();
            }
        }

        /// <summary>
        /// Same relay pattern as OnAfterLengthSearched, bound to its own field. Assigning one
        /// delegate never affects the other callbacks.
        /// </summary>
        public void OnNewStrategy()
        {
            if ((m_OnNewStrategyDelegate != null))
            {
                m_OnNewStrategyDelegate();
            }
        }

        /// <summary>
        /// Relays the OnFinish callback. With no delegate assigned, the call returns at once.
        /// </summary>
        public void OnFinish()
        {
            if ((m_OnFinishDelegate != null))
            {
                m_OnFinishDelegate();
            }
        }

        /// <summary>
        /// Relays the OnNewBar callback. Like the other three callbacks, it takes and passes no
        /// data.
        /// </summary>
        public void OnNewBar()
        {
            if ((m_OnNewBarDelegate != null))
            {
                m_OnNewBarDelegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly can build a sink. Every delegate starts null, so
        /// a fresh sink silently drops all four callbacks until its fields are assigned.
        /// </summary>
        internal _ICut1DXEvents_SinkHelper()
            : base()
        {
            this.m_dwCookie = 0;
            this.m_OnAfterLengthSearchedDelegate = null;
            this.m_OnNewStrategyDelegate = null;
            this.m_OnFinishDelegate = null;
            this.m_OnNewBarDelegate = null;
        }
    }

    /// <summary>
    /// ComImport with this Guid makes new Cut1DXClass() activate the native COM class rather than
    /// allocate a managed object. ComSourceInterfaces names _ICut1DXEvents as the outgoing
    /// interface for the object's callbacks, and _ICut1DXEvents_Event surfaces that interface as
    /// .NET events. FCanCreate and FControl mark the type as creatable and as a control.
    /// </summary>
    [global::System.Runtime.InteropServices.GuidAttribute("3E9027CB-E785-4788-8742-8EEA03A20FC0")]
    [global::System.Runtime.InteropServices.ClassInterfaceAttribute(global::System.Runtime.InteropServices.ClassInterfaceType.None)]
    [global::System.Runtime.InteropServices.ComSourceInterfacesAttribute("interop.optimal1dx._ICut1DXEvents\0\0")]
    [global::System.Runtime.InteropServices.TypeLibTypeAttribute(global::System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate | global::System.Runtime.InteropServices.TypeLibTypeFlags.FControl)]
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    public class Cut1DXClass : global::interop.optimal1dx.ICut1DX, global::interop.optimal1dx.Cut1DX, global::interop.optimal1dx._ICut1DXEvents_Event
    {
        /// <summary>
        /// Each member here is extern with InternalCall, so it has no managed body and the runtime
        /// forwards the call to the COM object. The DispId is the dispatch number used when the
        /// member is invoked late-bound through IDispatch. Start and Stop take and return nothing,
        /// so progress is observed through the sink callbacks and the result getters.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Start();

        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Stop();

        /// <summary>
        /// Stores one demand piece at Index: an integer Length, two double angles and a
        /// caller-chosen ExternalID. Because Length is an int, fractional lengths cannot be passed.
        /// Several result getters return a DemandExternalID beside the indexes, which lets a caller
        /// match results to its own records.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(6)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetDemandPiece([global::System.Runtime.InteropServices.In()] int Index, [global::System.Runtime.InteropServices.In()] int Length, [global::System.Runtime.InteropServices.In()] double Angle1, [global::System.Runtime.InteropServices.In()] double Angle2, [global::System.Runtime.InteropServices.In()] int ExternalID);

        /// <summary>
        /// Reads back the fields for Index. All four values arrive through out parameters written
        /// by the COM object, and the call itself returns nothing.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetDemandPiece([global::System.Runtime.InteropServices.In()] int Index, out int Length, out double Angle1, out double Angle2, out int ExternalID);

        /// <summary>
        /// Starts from a demand piece Index. Through out parameters it reports a BarIndex, the
        /// demand external id, and the repository index and external id that go with it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DemandPieceUtilized([global::System.Runtime.InteropServices.In()] int Index, out int BarIndex, out int DemandExternalID, out int RepositoryIndex, out int RepositoryExternalID);

        /// <summary>
        /// Addresses one entry by two positions, BarIndex and PieceIndex. It returns nine out
        /// values: repository and demand indexes, three integer rotation values named per axis, and
        /// both external ids.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(12)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetUtilizedDemandPiece([global::System.Runtime.InteropServices.In()] int BarIndex, [global::System.Runtime.InteropServices.In()] int PieceIndex, out int RepositoryIndex, out int DemandIndex, out int OxRotated, out int OyRotated, out int OzRotated, out int RepositoryExternalID, out int DemandExternalID);

        /// <summary>
        /// In this form a repository piece has only an integer Length and an ExternalID.
        /// SetRepositoryPiece2 adds Cost and Priority for the same Index.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(16)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetRepositoryPiece([global::System.Runtime.InteropServices.In()] int Index, [global::System.Runtime.InteropServices.In()] int Length, [global::System.Runtime.InteropServices.In()] int ExternalID);

        [global::System.Runtime.InteropServices.DispIdAttribute(17)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetRepositoryPiece([global::System.Runtime.InteropServices.In()] int Index, out int Length, out int ExternalID);

        /// <summary>
        /// Waste is a double even though piece lengths are ints. Every per-bar getter that reports
        /// waste, count, cost or utility also returns the repository index and external id for that
        /// BarIndex.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(19)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetWaste([global::System.Runtime.InteropServices.In()] int BarIndex, out double Waste, out int RepositoryIndex, out int RepositoryExternalID);

        /// <summary>
        /// NoUtilized is a count for BarIndex. GetUtilizedDemandPiece takes a PieceIndex, which is
        /// a position within a bar, alongside a BarIndex.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(23)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetNumberOfUtilizedDemandPieces([global::System.Runtime.InteropServices.In()] int BarIndex, out int NoUtilized, out int RepositoryIndex, out int RepositoryExternalID);

        /// <summary>
        /// Runs the opposite way to GetUtilizedRepositoryPiece. It starts from a repository Index
        /// and returns a BarIndex plus that piece's ExternalID.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(28)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void RepositoryPieceUtilized([global::System.Runtime.InteropServices.In()] int Index, out int BarIndex, out int ExternalID);

        /// <summary>
        /// Given a BarIndex, returns the repository index and external id paired with it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(30)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetUtilizedRepositoryPiece([global::System.Runtime.InteropServices.In()] int BarIndex, out int RepositoryIndex, out int RepositoryExternalID);

        /// <summary>
        /// Extended form of SetRepositoryPiece that adds a double Cost and an int Priority.
        /// ExternalID stays the last argument.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(34)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetRepositoryPiece2([global::System.Runtime.InteropServices.In()] int Index, [global::System.Runtime.InteropServices.In()] int Length, [global::System.Runtime.InteropServices.In()] double Cost, [global::System.Runtime.InteropServices.In()] int Priority, [global::System.Runtime.InteropServices.In()] int ExternalID);

        /// <summary>
        /// Out-parameter mirror of SetRepositoryPiece2, with the fields in the same order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(35)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetRepositoryPiece2([global::System.Runtime.InteropServices.In()] int Index, out int Length, out double Cost, out int Priority, out int ExternalID);

        /// <summary>
        /// Same shape as GetWaste, but with a double Cost as the per-bar figure.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(36)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetCost([global::System.Runtime.InteropServices.In()] int BarIndex, out double Cost, out int RepositoryIndex, out int RepositoryExternalID);

        /// <summary>
        /// The numbered variants add fields step by step. Version 2 inserts a double Utility before
        /// ExternalID, and version 3 inserts an int Priority after Utility. ExternalID is last in
        /// every variant.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(41)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetDemandPiece2([global::System.Runtime.InteropServices.In()] int Index, [global::System.Runtime.InteropServices.In()] int Length, [global::System.Runtime.InteropServices.In()] double Angle1, [global::System.Runtime.InteropServices.In()] double Angle2, [global::System.Runtime.InteropServices.In()] double Utility, [global::System.Runtime.InteropServices.In()] int ExternalID);

        [global::System.Runtime.InteropServices.DispIdAttribute(42)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetDemandPiece2([global::System.Runtime.InteropServices.In()] int Index, out int Length, out double Angle1, out double Angle2, out double Utility, out int ExternalID);

        /// <summary>
        /// Same per-bar shape as GetWaste and GetCost, with a double Utility as the figure.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(44)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetUtility([global::System.Runtime.InteropServices.In()] int BarIndex, out double Utility, out int RepositoryIndex, out int RepositoryExternalID);

        [global::System.Runtime.InteropServices.DispIdAttribute(45)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetDemandPiece3([global::System.Runtime.InteropServices.In()] int Index, [global::System.Runtime.InteropServices.In()] int Length, [global::System.Runtime.InteropServices.In()] double Angle1, [global::System.Runtime.InteropServices.In()] double Angle2, [global::System.Runtime.InteropServices.In()] double Utility, [global::System.Runtime.InteropServices.In()] int Priority, [global::System.Runtime.InteropServices.In()] int ExternalID);

        /// <summary>
        /// Out-parameter mirror of SetDemandPiece3, in the same field order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(46)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetDemandPiece3([global::System.Runtime.InteropServices.In()] int Index, out int Length, out double Angle1, out double Angle2, out double Utility, out int Priority, out int ExternalID);

        [global::System.Runtime.InteropServices.DispIdAttribute(47)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void dt([global::System.Runtime.InteropServices.In()] int i, out double t);

        [global::System.Runtime.InteropServices.DispIdAttribute(48)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void dw([global::System.Runtime.InteropServices.In()] int i, out double w);

        [global::System.Runtime.InteropServices.DispIdAttribute(49)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void dc([global::System.Runtime.InteropServices.In()] int i, out double c);

        /// <summary>
        /// dt, dw and dc above return a double, but this member and dusl return an int through
        /// their out parameter.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(50)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void dupl([global::System.Runtime.InteropServices.In()] int i, out int upl);

        [global::System.Runtime.InteropServices.DispIdAttribute(51)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void dusl([global::System.Runtime.InteropServices.In()] int i, out int usl);

        /// <summary>
        /// FileName is marshalled as a COM BSTR. The three int arguments named for input data,
        /// parameters and results are passed separately, not as one combined value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(52)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SaveToFile([global::System.Runtime.InteropServices.In()] [global::System.Runtime.InteropServices.MarshalAs(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string FileName, [global::System.Runtime.InteropServices.In()] int SaveInputData, [global::System.Runtime.InteropServices.In()] int SaveParameters, [global::System.Runtime.InteropServices.In()] int SaveResults);

        /// <summary>
        /// Takes no file name or flags, so nothing on the managed side chooses what is read.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(53)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LoadFromFile();

        /// <summary>
        /// Takes three ints in the order minimum, maximum, step.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(56)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void SetRepositoryRange([global::System.Runtime.InteropServices.In()] int MinimumLength, [global::System.Runtime.InteropServices.In()] int MaximumLength, [global::System.Runtime.InteropServices.In()] int Step);

        /// <summary>
        /// Has no In argument. GetRepositoryRange returns the same three values in the order
        /// SetRepositoryRange takes them, all written by the COM object.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(57)]
        [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetRepositoryRange(out int MinimumLength, out int MaximumLength, out int Step);
    }
}
