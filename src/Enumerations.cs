using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace nspEasyAsuro2p0 {

    /// <summary>
    /// Eight compass directions in clockwise order starting at north, followed by UNDF for an
    /// undefined direction.
    /// </summary>
    internal enum enuWdr {
        NORT, NOEA, EAST, SOEA, SOUT, SOWE, WEST, NOWE, UNDF
    }

    // ----- DP Enumerations -----
    public enum enuIrmType {
        Program,
    }

    /// <summary>
    /// None is pinned to 0 so a default-initialised connection reads as no connection.
    /// </summary>
    public enum enuVioConnectionType {
        None = 0,
        HeadToTail,
        TailToHead,
        HeadToHead,
        TailToTail
    }

    public enum enuVioDraggingConnectionHierarchy {
        Master,
        Slave,
        None
    }

    public enum enuDraggingState {
        Normal,
        AcrossBorder
    }

    public enum enuGlueState {
        Unglued,
        Glued
    }

    /// <summary>
    /// The first five members describe a direction of flow; Non means no flow and stops it.
    /// </summary>
    public enum enuVioFlowDirection {
        Inn, Out, // Forward through STA or THN or BackWard through GTO
        Sns,      // Same level
        Dwn,      // Backward through STA or THN or Forward through GTO
        Udf, // Undefined
        Non // None = Stop
    }

    /// <summary>
    /// Describes where a block sits within a chain of connected blocks.
    /// </summary>
    public enum enuVioFlowStringState {
        Top,       // Ala STA en parte derecha Lel o Ele en parte Izquierda
        End,       // Ala STO en parte derecha. Lel o elE en parte Izquierda
        Middle,    // Ala THN en parte derecha. Lel o Ele en parte Izquierda
        Alone,     // Ala STA en parte derecha y STO en parte izquierda.
        Undefined  // Ala THN en parte derecha y STA en parte izquierda.
    }

    /// <summary>
    /// VIO_CNT sits after the real block kinds, so its value equals their count; NON follows it and
    /// is not counted.
    /// </summary>
    public enum enuVioType {
        STA, STO, IFF, THN, ELS, ACT, SNS, GTO, LBL, DLY, SPD, DSP, SWI, RTI, VIO_CNT, NON
    }

    /// <summary>
    /// Which way two blocks may be joined, with eForbidden and eNoConnection as the cases that
    /// allow no join.
    /// </summary>
    public enum enuViosAAndVioBAllowedConnections {
        eForbidden,
        eVioAToVioB,
        eVioBToVioA,
        eBothVios,
        eNoConnection
    }
    #region Virtual Stack Pointer Enumerations


    /// <summary>
    /// Token codes start at 128 and run consecutively to 145, so every value sets the high bit of a
    /// byte and fits in one unsigned byte; CMD_Actua is a flag bit, not a token.
    /// </summary>
    public enum enuTokenTypes {
        // Start of Each Vio
        COM_TKN_STA = 128,
        // End of Each Vio
        COM_TKN_STO = 129,
        // If 
        COM_TKN_IFF = 130,
        // Then       
        COM_TKN_THN = 131,
        // Else
        COM_TKN_ELS = 132,
        // Label
        COM_TKN_LBL = 133,
        // Goto
        COM_TKN_GTO = 134,
        // Go off
        COM_TKN_GOF = 135,
        // Delay       
        COM_TKN_DLY = 136,
        // PWM Actuator
        COM_TKN_ACT = 137,
        // Sensor
        COM_TKN_SNS = 138,
        // Set Speed
        COM_TKN_SPD = 139,
        // Display
        COM_TKN_DSP = 140,
        // Switch
        COM_TKN_SWI = 141,
        // Read Time
        COM_TKN_RTI = 142,
        // End Jump Address
        COM_TKN_EJA = 143,
        // Got Jump Address
        COM_TKN_GJA = 144,
        // Goto argument, patched with the label address
        COM_TKN_ARG = 145,
        // Actuator bit on top of the code looked up from VioTypes
        CMD_Actua = 0x40,
    }

    #endregion
    #region Navigation
    /// <summary>
    /// Values are pinned explicitly from 0 to 22, so the numeric codes stay fixed if members are
    /// reordered; new states should take fresh numbers rather than reuse one.
    /// </summary>
    public enum enuRccRomSte {
        Unused = 0,
        IdleDebug = 1,
        StateMachineEntryState = 2,
        WaitForStateMachineAliveRequest = 3,
        WaitForStateMachineStartSignal = 4,
        InitStateMachineControlledFunctions = 5,
        RccRoomStateMachineInitStarted = 6,
        RccRoomStateMachineInitFinished = 7,
        WaitingForCommunicatorObjectStateMachineStarted = 8,
        WaintingForNetworkerObjectStateMachineStarted = 9,
        AllStateMachinesStarted = 10,
        Idle = 11,
        ImplementationError = 12,
        PrepairForProgramDownloadAction = 13,
        WaitingForProgramDownloadResponse = 14,
        PrepairForProgramRunAction = 15,
        WaitingForProgramRunResponse = 16,
        PrepairForProgramDownloadRunAction = 17,
        WaitingForProgramDownloadRunResponse = 18,
        PrepairForProgramWarmResetAction = 19,
        WaitingForProgramWarmResetResponse = 20,
        PrepairForProgramRobotAliveAction = 21,
        WaitingForProgramRobotAliveResponse = 22
    }

    /// <summary>
    /// Messages for the user; All_Fine is first and therefore 0, the default.
    /// </summary>
    internal enum enuHmiErrMsg {
        All_Fine,
        No_start_vio_found,
        No_vio_program_found,
        There_is_no_communication_with_the_robot,
        There_is_no_program_loaded_in_the_robot,
        no_communication_with_the_robot
    }

    /// <summary>
    /// Records which button was pressed, with NonPressed first so it is the default of 0.
    /// </summary>
    internal enum enuHmiBtnSte {
        NonPressed,
        DownloadPressed,
        DownloadAndRunPressed,
        RunPressed,
        ResetPressed,
        CommPressed
    }

    public enum enuHmiBtnTyp {
        Download,
        Run,
        DownloadRun,
        Reset,
        CommStatus
    }

    public enum enuHmiBtnCol {
        Blue,
        Green,
        Orange,
        Red,
        Yellow
    }

    public enum enuCommandButtonType {
        eRunInterpreter
    }

    /// <summary>
    /// Indicator states for the buttons, grouped as Busy, Passed and Failed for each action.
    /// </summary>
    public enum enuHmiBtnInd {
        AllDisabled,
        AllEnabled,
        AllReady,
        AllFailed,
        CommunicationGood,
        ProgramDownloadBusy,
        ProgramDownloadPassed,
        ProgramDownloadFailed,
        ProgramRunBusy,
        ProgramRunPassed,
        ProgramRunFailed,
        ProgramDownloadRunBusy,
        ProgramDownloadRunPassed,
        ProgramDownloadRunFailed,
        ProgramWarmResetBusy,
        ProgramWarmResetPassed,
        ProgramWarmResetFailed,
        ProgramAliveRequestBusy,
        ProgramAliveRequestPassed,
        ProgramAliveRequestFailed,
        RobotCommunicationNotAvailable,
        TestAllGreen,
        TestAllYellow

    }
    #endregion
    #region Network

    /// <summary>
    /// Only Unused is pinned to 0; the rest follow in declaration order, so inserting a member
    /// shifts every later value.
    /// </summary>
    public enum enuNwrObjSte {
        Unused = 0,
        Idle,
        TxAnyMessage,
        WaitingForAnyMessageResponse,
        PackageResponseTimeOut,
        PackageResponseTimeInn
    }

    // Packer receive state machine, in the order of the package bytes
    public enum ReceiverState {
        RCV_STE_WFR_PKG_STX,
        RCV_STE_WFR_PKG_VLL,
        RCV_STE_WFR_PKG_NUM,
        RCV_STE_WFR_PMS_SDR,
        RCV_STE_WFR_PMS_ADS,
        RCV_STE_WFR_MSG_NUM,
        RCV_STE_WFR_MSG_TYP,
        RCV_STE_WFR_MSG_CMD,
        RCV_STE_WFR_MSG_LEN,
        RCV_STE_WFR_MSG_DTA,
        RCV_STE_WFR_RPG_STE,
        RCV_STE_WFR_PKG_CHK,
        RCV_STE_WFR_PKG_ETX
    }
    #endregion
    #region State OfMachines Attributes
    // Systemn Controller State Machine
    public enum enuSysCtlSte {
        /// <summary>
        /// No member is numbered, so each state's value is its position; Unused is 0 and is the
        /// default of an unset field.
        /// </summary>
        Unused,
        StateMachineEntryState,
        WaitForStateMachineAliveRequest,
        WaitForStateMachineStartSignal,
        InitStateMachineControlledFunctions,
        Idle,
        DownloadRequest,
        RunRequest,
        DownloadAndRunRequest,
        ResetRequest,
        AliveRequest,
        DownloadAnswerTimeout,
        HandleDownloadResponse,
        RxDownloadNaknowledge,
        HandleRunResponse,
        HandleDownloadRunResponse,
        HandleWarmResetResponse,
        HandleAliveRequestResponse,
        WaitForRunAcknowledgeAgain,
        WaitForMissionEnd,
        MissionEndTimeout,
        RxMissionEnd,
        UnhandledDevelopmentError,
        Dummy
    }

    /// <summary>
    /// Unused is first and therefore 0, the value an uninitialised field of this type holds.
    /// </summary>
    public enum enuRbcStmSte {
        Unused,
        Idle,
        IdleDebug,
        InitMessageTransmitRequest,
        WaitingForTransmitRequestResponse,
        InitRobotProgramDownloadRequest,
        HandleRobotProgramDownloadRequest,
        HandleRobotProgramRunRequest,
        HandleRobotProgramDownloadAndRunRequest,
        WaitingForRobotProgramDownloadFinished,
        WaitingForRobotProgramRunFinished,
        WaitingForRobotProgramDownloadAndRunDownloadFinished,
        WaitingForRobotProgramDownloadAndRunRunFinished,
        HandleRobotProgramWarmResetRequest,
        WaitingForRobotProgramWarmResetAcknowled,
        WaitingForRobotProgramWarmResetExecuted,
        WaitingForRobotProgramWarmResetAliveAcknowledge,
        RobotProgramDownloadAcknowledgeTimeout,
        HandleRobotAliveRequest,
        WaitingForRobotAliveRequestFinished

    }

    // Communicator Object State Machine
    public enum enuComObjStmSte {
        Idle,
        DebugIdle,
        WaitForRobotMessageResponse,
        WaitForStateMachineAliveRequest,
        WaitForStateMachineStartSignal,
        InitStateMachineControlledFunctions,
        PrepairRobotTransmitMessage
    }

    public enum enuRbtPgeStmSte {
        Unused,
        Undefined,
        Unknown,
        Idle,
        DownloadBusy,
        DownloadFinished,
        RunBusy,
        RunFinished,
        ForceWarmRestart,
        ForceHottRestart,
        IdleDebug,
        Testing1,
        Testing2,
        Testing3,
        Testing4,
        Testing5,
        Testing6
    }

    /// <summary>
    /// Undefined is first, so a field of this type reads as Undefined until it is set.
    /// </summary>
    public enum enuRbtPwuStmSte {
        Undefined,
        ColdStarted,
        WarmStarted,
        HottStarted,
        Idle,
        WaitingForStateMachineStartAfterColdRestart,
        WaitingForStateMachineStartAfterWarmRestart,
        StateMachineStartedAfterColdRestart
    }
    // Robot Communication State Machine
    public enum enuRbtComSte {
        Unused,
        Undefined,
        None,
        Bad,
        Good
    }

    /// <summary>
    /// Readiness grows down the list: not ready, then download only, then download or run.
    /// </summary>
    public enum enuRbtDwlAndRunSts {
        Unused,
        NotReadyForDownloadOrRun,
        ReadyForDownload,
        ReadyForDownloadOrRun
    }

    #endregion
    #region Robot Programming Environment
    public enum enuUserRequest {
        Upload,
        UploadRun,
        Start,
        Stop
    }
    #endregion


    #region Hardware Modules

    /// <summary>
    /// Each flag is a distinct single bit of one byte, so flags combine with bitwise OR into a
    /// single register value and are tested with AND; the enum has no [Flags] attribute, so
    /// ToString on a combined value prints the number, not the names.
    /// </summary>
    public enum enuRobotEngineControlRegisterFlags {
        XES_FLG_INT_INI_REQ = 0x01,
        XES_FLG_DST_CNT_REQ = 0x02,
        XES_FLG_ENG_SLW_DWN = 0x04,
        XES_FLG_DRV_OPE_BSY = 0x08,
        XES_FLG_ENG_MOV_REV = 0x10,
        XES_FLG_ENG_MOV_FWD = 0x20,
        XES_FLG_ENG_STO_CMD = 0x40,
        XES_FLG_ENG_BST_BSY = 0x80
    }


    #endregion

}
