/*
 * Connects a SIMPL+ symbol with up to 32 outputs to an AvDistributionEndpoint object. Mute and
 * volume feedback arriving on the input arrays is forwarded to the endpoint by output index. The
 * endpoint reports route, volume, mute and volume up/down changes back through delegates that
 * write the matching output signals. LogosSplusInitialize builds the signal arrays and hooks the
 * input handlers, and LogosSimplSharpInitialize creates the endpoint. FunctionMain wires the
 * delegates before initialising the endpoint with the module's parameters, and every handler and
 * callback shares the one endpoint held in G_EP.
 */
using System;
using Crestron.SimplSharp;                          				// For Basic SIMPL# Classes
using Crestron.Logos.SplusObjects;
using Zenvatix.Ccd.SimplHost;
namespace UserModule_SIMPL_HOME_AV_DISTRIBUTION_V4_07
{
    /// <summary>
    /// Module class: the input handlers call into G_EP, and the public ON… methods are the
    /// callbacks G_EP invokes to drive this module's outputs.
    /// </summary>
    public class UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 : SplusObject
    {
        static CCriticalSection g_criticalSection = new CCriticalSection();
        
        
        /// <summary>
        /// Join bases. Each array takes 32 consecutive joins from its base, so element n of an
        /// array sits on join base + n − 1. MUTEFB and VOLUMEFB both start at 0 but are registered
        /// in separate digital and analog input lists.
        /// </summary>
        private const uint MUTEFB__DigitalInput__ = 0;
        private const uint VOLUMEFB__AnalogSerialInput__ = 0;
        /// <summary>
        /// Digital outputs are stacked in blocks of 32: MUTED on 0–31, VOLUMEUP on 32–63 and
        /// VOLUMEDOWN on 64–95, so VOLUMEUP[3] is join 34.
        /// </summary>
        private const uint MUTED__DigitalOutput__ = 0;
        private const uint VOLUMEUP__DigitalOutput__ = 32;
        private const uint VOLUMEDOWN__DigitalOutput__ = 64;
        /// <summary>
        /// Analog outputs use the same layout: VOLUME on 0–31, VIDEOOUTPUT on 32–63 and AUDIOOUTPUT
        /// on 64–95.
        /// </summary>
        private const uint VOLUME__AnalogSerialOutput__ = 0;
        private const uint VIDEOOUTPUT__AnalogSerialOutput__ = 32;
        private const uint AUDIOOUTPUT__AnalogSerialOutput__ = 64;
        /// <summary>
        /// Parameter ids under which the three parameters are added to m_ParameterList.
        /// </summary>
        private const uint UNIQUEID__Parameter__ = 10;
        private const uint FRIENDLYNAME__Parameter__ = 11;
        private const uint VOLUMETYPESUPPORTED__Parameter__ = 12;
        private InOutArray<DigitalInput> MUTEFB;
        private InOutArray<AnalogInput> VOLUMEFB;
        private InOutArray<DigitalOutput> MUTED;
        private InOutArray<DigitalOutput> VOLUMEUP;
        private InOutArray<DigitalOutput> VOLUMEDOWN;
        private InOutArray<AnalogOutput> VOLUME;
        private InOutArray<AnalogOutput> VIDEOOUTPUT;
        private InOutArray<AnalogOutput> AUDIOOUTPUT;
        private UShortParameter UNIQUEID;
        private StringParameter FRIENDLYNAME;
        private UShortParameter VOLUMETYPESUPPORTED;
        /// <summary>
        /// Created in LogosSimplSharpInitialize; every input handler and FunctionMain dereference
        /// it.
        /// </summary>
        private Zenvatix.Ccd.SimplHost.AvDistributionEndpoint G_EP;
        
        /// <summary>
        /// Runs when any MUTEFB element goes high and tells the endpoint that output is muted.
        /// </summary>
        private object MUTEFB_OnPush_0(object __EventInfo__)
        
            { 
            SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
            try
            {
                SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
                ushort __arrayIndex = 0;
                
                
                __context__.SourceCodeLine = 104;
                // The index is the 1-based array position of the element that fired and is passed
                // to the endpoint unchanged, so pushing the third mute input calls SetMute(3, 1).
                __arrayIndex = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ;
                __context__.SourceCodeLine = 105;
                G_EP . SetMute( __arrayIndex, (ushort)( 1 )) ;
                
                
            }
            catch(Exception e) {  ObjectCatchHandler(e); }
            finally { ObjectFinallyHandler( __SignalEventArg__ ); }
            return this;
            
        }
        
    /// <summary>
    /// Release sends 0, so the endpoint's mute state follows the level of the matching MUTEFB
    /// input.
    /// </summary>
    private object MUTEFB_OnRelease_1(object __EventInfo__)
    { 
        SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
        try
        {
            SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
            ushort __arrayIndex = 0;
            
            
            __context__.SourceCodeLine = 111;
            __arrayIndex = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ;
            __context__.SourceCodeLine = 112;
            G_EP . SetMute( __arrayIndex, (ushort)( 0 )) ;
            
            
        }
        catch(Exception e) {  ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( __SignalEventArg__ ); }
        return this;
        
    }
    
/// <summary>
/// Forwards a changed volume feedback level to the endpoint for the same output index.
/// </summary>
private object VOLUMEFB_OnChange_2(object __EventInfo__)

    { 
    SignalEventArgs __SignalEventArg__ = (SignalEventArgs)__EventInfo__;
    try
    {
        SplusExecutionContext __context__ = SplusThreadStartCode(__SignalEventArg__);
        ushort __arrayIndex = 0;
        
        
        __context__.SourceCodeLine = 118;
        __arrayIndex = (ushort) ( Functions.GetLastModifiedArrayIndex( __SignalEventArg__ ) ) ;
        __context__.SourceCodeLine = 119;
        // Reads the current value of the element that changed, so VOLUMEFB[5] moving to 40000
        // calls SetVolume(5, 40000).
        G_EP . SetVolume( __arrayIndex, (ushort)( VOLUMEFB[ __arrayIndex].UshortValue ) ) ;
        
        
    }
    catch(Exception e) {  ObjectCatchHandler(e); }
    finally { ObjectFinallyHandler( __SignalEventArg__ ); }
    return this;
    
}
/// <summary>
/// Endpoint callback: OUTIDX indexes the 1-based output array, so values 1–32 address a signal, and
/// the input number INIDX is written to that output as an analog value.
/// </summary>
public void ONVIDEOOUTPUTROUTECHANGED ( ushort OUTIDX , ushort INIDX )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 124;
        VIDEOOUTPUT [ OUTIDX ]  .Value = (ushort) ( INIDX ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Same as the video callback, but drives AUDIOOUTPUT.
/// </summary>
public void ONAUDIOOUTPUTROUTECHANGED ( ushort OUTIDX , ushort INIDX )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 129;
        AUDIOOUTPUT [ OUTIDX ]  .Value = (ushort) ( INIDX ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Mirrors the endpoint's volume for an output onto the VOLUME analog signal.
/// </summary>
public void ONOUTPUTVOLUMECHANGED ( ushort OUTIDX , ushort VOL )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 134;
        VOLUME [ OUTIDX ]  .Value = (ushort) ( VOL ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Accepts treble changes without driving any signal; FunctionMain still assigns it so the endpoint
/// has a delegate to call.
/// </summary>
public void ONOUTPUTTREBLECHANGED ( ushort OUTIDX , ushort TREBLE )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Accepts bass changes without driving any signal, like the treble callback.
/// </summary>
public void ONOUTPUTBASSCHANGED ( ushort OUTIDX , ushort BASS )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Writes the endpoint's mute value straight to MUTED[OUTIDX].
/// </summary>
public void ONOUTPUTMUTECHANGED ( ushort OUTIDX , ushort MUTEON )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 149;
        MUTED [ OUTIDX]  .Value = (int) ( MUTEON ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Mirrors the endpoint's pressed state for volume up onto VOLUMEUP[OUTIDX].
/// </summary>
public void ONOUTPUTVOLUMEUPCHANGED ( ushort OUTIDX , ushort ISPRESSED )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 154;
        VOLUMEUP [ OUTIDX]  .Value = (int) ( ISPRESSED ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
/// <summary>
/// Mirrors the endpoint's pressed state for volume down onto VOLUMEDOWN[OUTIDX].
/// </summary>
public void ONOUTPUTVOLUMEDOWNCHANGED ( ushort OUTIDX , ushort ISPRESSED )
    { 
    try
    {
        SplusExecutionContext __context__ = SplusSimplSharpDelegateThreadStartCode();
        __context__.SourceCodeLine = 159;
        VOLUMEDOWN [ OUTIDX]  .Value = (int) ( ISPRESSED ) ; 
        
        
    }
    finally { ObjectFinallyHandler(); }
    }
    
    /// <summary>
    /// Start-up: hooks every endpoint callback first, then declares the supported volume type, and
    /// only then initialises the endpoint.
    /// </summary>
    public override object FunctionMain ( object __obj__ )
    {
        try
        {
            SplusExecutionContext __context__ = SplusFunctionMainStartCode();
            
            __context__.SourceCodeLine = 167;
            // All eight delegates are assigned before Initialise is called, so each callback is in
            // place by the time the endpoint is initialised.
            G_EP . VideoOutputRouteChanged = new SPlusIndexIntegerDelegate( ONVIDEOOUTPUTROUTECHANGED ) ; 
            __context__.SourceCodeLine = 168;
            G_EP . AudioOutputRouteChanged = new SPlusIndexIntegerDelegate( ONAUDIOOUTPUTROUTECHANGED ) ; 
            __context__.SourceCodeLine = 169;
            G_EP . OutputVolumeChanged = new SPlusIndexIntegerDelegate( ONOUTPUTVOLUMECHANGED ) ; 
            __context__.SourceCodeLine = 170;
            G_EP . OutputTrebleChanged = new SPlusIndexIntegerDelegate( ONOUTPUTTREBLECHANGED ) ; 
            __context__.SourceCodeLine = 171;
            G_EP . OutputBassChanged = new SPlusIndexIntegerDelegate( ONOUTPUTBASSCHANGED ) ; 
            __context__.SourceCodeLine = 172;
            G_EP . OutputMuteChanged = new SPlusIndexIntegerDelegate( ONOUTPUTMUTECHANGED ) ; 
            __context__.SourceCodeLine = 173;
            G_EP . OutputVolumeUpChanged = new SPlusIndexIntegerDelegate( ONOUTPUTVOLUMEUPCHANGED ) ; 
            __context__.SourceCodeLine = 174;
            G_EP . OutputVolumeDownChanged = new SPlusIndexIntegerDelegate( ONOUTPUTVOLUMEDOWNCHANGED ) ; 
            __context__.SourceCodeLine = 176;
            // The supported volume type comes from the VOLUMETYPESUPPORTED parameter and is
            // registered before Initialise.
            G_EP . RegisterVolumeSupportedProperties ( (ushort) ( VOLUMETYPESUPPORTED  .Value ) ) ; 
            __context__.SourceCodeLine = 177;
            // Passes the unique id parameter, the version literal "4.07", the friendly name
            // converted to a .NET string and this symbol's instance name.
            G_EP . Initialise ( (ushort) ( UNIQUEID  .Value ) , "4.07" , FRIENDLYNAME .ToSimplSharpString ( ) , GetSymbolInstanceName ( ) ) ; 
            
            
        }
        catch(Exception e) {  ObjectCatchHandler(e); }
        finally { ObjectFinallyHandler( ); }
        return __obj__;
        }
        
    /// <summary>
    /// Builds every signal array and parameter, then attaches the input handlers.
    /// </summary>
    public override void LogosSplusInitialize()
    {
        _SplusNVRAM = new SplusNVRAM( this );
        
        // InOutArray is indexed from 1, so loop step i fills element i + 1 and gives it join base
        // + i; MUTEFB[1] is join 0 and MUTEFB[32] is join 31.
        MUTEFB  = new InOutArray<DigitalInput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            MUTEFB[i+1] = new DigitalInput( MUTEFB__DigitalInput__ + i, MUTEFB__DigitalInput__, this );
            m_DigitalInputList.Add( MUTEFB__DigitalInput__ + i, MUTEFB[i+1] );
        }
        
        MUTED  = new InOutArray<DigitalOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            MUTED[i+1] = new DigitalOutput( MUTED__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( MUTED__DigitalOutput__ + i, MUTED[i+1] );
        }
        
        VOLUMEUP  = new InOutArray<DigitalOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            VOLUMEUP[i+1] = new DigitalOutput( VOLUMEUP__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( VOLUMEUP__DigitalOutput__ + i, VOLUMEUP[i+1] );
        }
        
        VOLUMEDOWN  = new InOutArray<DigitalOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            VOLUMEDOWN[i+1] = new DigitalOutput( VOLUMEDOWN__DigitalOutput__ + i, this );
            m_DigitalOutputList.Add( VOLUMEDOWN__DigitalOutput__ + i, VOLUMEDOWN[i+1] );
        }
        
        VOLUMEFB  = new InOutArray<AnalogInput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            VOLUMEFB[i+1] = new AnalogInput( VOLUMEFB__AnalogSerialInput__ + i, VOLUMEFB__AnalogSerialInput__, this );
            m_AnalogInputList.Add( VOLUMEFB__AnalogSerialInput__ + i, VOLUMEFB[i+1] );
        }
        
        VOLUME  = new InOutArray<AnalogOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            VOLUME[i+1] = new AnalogOutput( VOLUME__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( VOLUME__AnalogSerialOutput__ + i, VOLUME[i+1] );
        }
        
        VIDEOOUTPUT  = new InOutArray<AnalogOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            VIDEOOUTPUT[i+1] = new AnalogOutput( VIDEOOUTPUT__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( VIDEOOUTPUT__AnalogSerialOutput__ + i, VIDEOOUTPUT[i+1] );
        }
        
        AUDIOOUTPUT  = new InOutArray<AnalogOutput>( 32, this );
        for( uint i = 0; i < 32; i++ )
        {
            AUDIOOUTPUT[i+1] = new AnalogOutput( AUDIOOUTPUT__AnalogSerialOutput__ + i, this );
            m_AnalogOutputList.Add( AUDIOOUTPUT__AnalogSerialOutput__ + i, AUDIOOUTPUT[i+1] );
        }
        
        UNIQUEID = new UShortParameter( UNIQUEID__Parameter__, this );
        m_ParameterList.Add( UNIQUEID__Parameter__, UNIQUEID );
        
        VOLUMETYPESUPPORTED = new UShortParameter( VOLUMETYPESUPPORTED__Parameter__, this );
        m_ParameterList.Add( VOLUMETYPESUPPORTED__Parameter__, VOLUMETYPESUPPORTED );
        
        FRIENDLYNAME = new StringParameter( FRIENDLYNAME__Parameter__, this );
        m_ParameterList.Add( FRIENDLYNAME__Parameter__, FRIENDLYNAME );
        
        // Every element of an input array shares one handler, which recovers the element from
        // GetLastModifiedArrayIndex rather than from the wrapper.
        for( uint i = 0; i < 32; i++ )
            MUTEFB[i+1].OnDigitalPush.Add( new InputChangeHandlerWrapper( MUTEFB_OnPush_0, false ) );
            
        for( uint i = 0; i < 32; i++ )
            MUTEFB[i+1].OnDigitalRelease.Add( new InputChangeHandlerWrapper( MUTEFB_OnRelease_1, false ) );
            
        for( uint i = 0; i < 32; i++ )
            VOLUMEFB[i+1].OnAnalogChange.Add( new InputChangeHandlerWrapper( VOLUMEFB_OnChange_2, false ) );
            
        // The NVRAM structure declares no fields.
        _SplusNVRAM.PopulateCustomAttributeList( true );
        
        NVRAM = _SplusNVRAM;
        
    }
    
    public override void LogosSimplSharpInitialize()
    {
        // Runs separately from LogosSplusInitialize; the input handlers and FunctionMain all
        // dereference G_EP.
        G_EP  = new Zenvatix.Ccd.SimplHost.AvDistributionEndpoint();
        
        
    }
    
    public UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 ( string InstanceName, string ReferenceID, CrestronStringEncoding nEncodingType ) : base( InstanceName, ReferenceID, nEncodingType ) {}
    
    [SplusStructAttribute(-1, true, false)]
    public class SplusNVRAM : SplusStructureBase
    {
    
        public SplusNVRAM( SplusObject __caller__ ) : base( __caller__ ) {}
        
    }
    
    SplusNVRAM _SplusNVRAM = null;
    
    /// <summary>
    /// Wrappers expose the framework's bool results as 1 or 0 ints.
    /// </summary>
    public class __CEvent__ : CEvent
{
    public __CEvent__() {}
    public void Close() { base.Close(); }
    public int Reset() { return base.Reset() ? 1 : 0; }
    public int Set() { return base.Set() ? 1 : 0; }
    public int Wait( int timeOutInMs ) { return base.Wait( timeOutInMs ) ? 1 : 0; }
}
/// <summary>
/// Wraps CMutex in the same way, returning 1 or 0 from WaitForMutex.
/// </summary>
public class __CMutex__ : CMutex
{
    public __CMutex__() {}
    public void Close() { base.Close(); }
    public void ReleaseMutex() { base.ReleaseMutex(); }
    public int WaitForMutex() { return base.WaitForMutex() ? 1 : 0; }
}
/// <summary>
/// Returns 1 for a null reference and 0 otherwise.
/// </summary>
public int IsNull( object obj ){ return (obj == null) ? 1 : 0; }
}

}
