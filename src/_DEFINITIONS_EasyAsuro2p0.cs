using System.Windows.Forms;

namespace nspEasyAsuro2p0
{
    //****************************************************************
    // DEFINITIONS - Communication Channel Related
    //****************************************************************
    public enum enuXrmCmd
    {
        /// <summary>
        /// Unused takes the value 0, so a default or zeroed stuIrm carries this command until a
        /// real one is assigned.
        /// </summary>
        Unused, 

                          //Enumeration defines..
        ProgramDownloadRequest,
        ProgramRunRequest,
        ProgramDownloadAndRunRequest,
        ProgramWarmResetRequest,             //Aferohlen der spezifizierten Applikation mit eventuellem Prüfcode.
        ProgramRobotWarmResetRequest,        //Reset Robot
        ProgramRobotWarmResetAnswer,         //Answer Reset Robot

        ProgramRobotHottResetRequest,        //Aufwecken eines schlafenden Robotterstates (KeepState)
        ProgramRobotHottResetAnswer,         //Antwort auf den Resetbefehl

        ProgramRobotStateMachineStartRequest,  //Starten der Zustandsmaschine im Robotprogramm.
        ProgramRobotStateMachineStartAnswer,   //Antwort vom Robotprogramm.

        NetworkAliveRequest,                 //Anfrage aktueller Status des Netzwerks (CommState)
        NetworkAliveAcknowledge,             //Antwort auf aktuellen Netzwerkstatus (Signalstärke)

        RobotAwakeReport,                    //Roboter Wachstatusmeldung (RobotSchlaeftTut,RobotPenntAwake)
        RobotNumberSpeakMessage,             //Roboternummer (Adresse)

        RobotLowBatteryAlarm,                //Roboter Akkustandsmeldung (BatteryLow)

        /// <summary>
        /// Timeinn marks an answer that arrived within q_time. Timeout marks one that did not.
        /// </summary>
        NetworkExternalMessageTimeinn,            //Netzwerk gutes Signal ueber q_time
        NetworkExternalMessageTimeout,            //Netzwerk schlechtes Signal ueber q_time

        NetworkAliveResponseTimeinn,              //Antwort erhalten innerhalb q_time
        NetworkAliveResponseTimeout,              //antwort ausbleibend > q_time

        ProgramRobotAliveRequest,            //Anfrage aktueller Status eines bestimmten Robotprogrammes anhand der Programmkennung
        ProgramRobotAliveAcknowledgePassed,  //Antwort auf Robotprogrammstatusanfrage: Programm vom Roboter unterstützt
        ProgramRobotAliveAcknowledgeFailed,  //Antwort auf Robotprogrammstatusanfrage: Programm vom Roboter nicht unterstützt

        ProgramDownloadAcknowledge,          //Empfangsbestätigung:  ausstehende Robotburnanfrage korrekte durchführung
        ProgramDownloadNonAcknowledge,       //Empfangsbestätigung:  ausstehende Robotburnanfrage fehlerhafte ausführung.

        ProgramRunAcknowledge,               //Empfangsbestätigung  ausstehender Robotprogramarunanfrage
        ProgramRunNonAcknowledge,            //Empfangsbestätigung ausründung - keine Erfolgsbestätigung.
        
        ProgramDownloadRunAcknowledge,       //Empfangsbestätigung für Systemburn and Robotrunanfrage.
        ProgramDownloadRunNonAcknowledge,    //keinen Empfpangsbestätigung für Systemburn and Robotrun erhalten.

        ProgramWarmResetAcknowledge,         //Empfangsbestätigung Programm neu zu starten für eine Robotapplikation
        ProgramWarmResetNonAcknowledge,      //keine Empfangsbestätigung erhalten am Roboter. Empfangsbestätigung des Robots fehlerhaft

        ProgramDownloadPassed,               //Gefordertes Systemburn fehlerfrei - Bestätigung
        ProgramDownloadFailed,               //Gefordertes Systemburn fehlerhaft  - Abgrenzung zu Checksumfehler

        ProgramRunPassed,                    //Gefordertes Robotrun hat stattgefunden - Bestätigung
        ProgramRunFailed,                    //Gefordertes Roborun hat nicht statt gefunden - Nicht Bestätigung

        ProgramDownloadAndRunPassed,         //Gefordertes Systemburn and Robotrun fehlerfrei.
        ProgramDownloadAndRunFailed,         //Gefordertes Systemburn and Robotrun fehlerhaft - Abgrenzung zu Checksumfehler.

        ProgramWarmResetPassed,              //Gefordertes Programmreset für spezif. Programkennung fehlerfrei.
        ProgramWarmResetFailed,              //Gefordertes Programmreset für spezif. Programkennung fehlerhaft.

        SystemRccRoomStateMachineAliveRequest,        //Anfrage Lebenszeichen der Rccroomzustandsmaschine 
        SystemRccRoomStateMachineAliveResponse,       //Reaktion auf "Anfrage Lebenszeichen der Rccroomzustandsmaschine"

        SystemRccRoomStateMachineStartCommand,        //Befehl zum Staten der Zustandsmaschine.
        SystemRccRoomStateMachineStartResponse,       //Antwort auf Befehl zum Starten der Zustandsmaschine.

        SystemCommunicatorStateMachineAliveRequest,         //Anfrage Lebenszeichen der Communicatorzustandsmaschine
        SystemCommunicatorStateMachineAliveResponse,        //Reaktion auf "Anfrage Lebenszeichen der Communicatorzustandsmaschine"

        SystemCommunicatorStateMachineStartCommand,         //Befehl zum Staten der Zustandsmaschine.
        SystemCommunicatorStateMachineStartResponse,        //Antwort auf Befehl zum Starten der Zustandsmaschine.

        SystemRccRoomStateMachineResetCommand,        //Befehl zum Reseten der Zustandsmaschine.
        SystemCommunicatorStateMachineResetCommand,   //Befehl zum Reseten der Zustandsmaschine.
        SystemNetworkerStateMachineResetCommand,      //Befehl zum Reseten der Zustandsmaschine.

        /// <summary>
        /// These internal messages stay within their own layer or channel and are not sent to the
        /// robot.
        /// </summary>
        InternalNetworkTimeout,                        //Time out. No network alive response in the network channel
        InternalNetworkTimeinn,                        //netzwerk alive response im network channel angekommen.

        InternalRobotPowerUpStateChangeMessage,        //Umschaltung Schlafen-Awake
        InternalRobotProgramExecutionStateChangeMessage,//Umschaltung anhand Applikationssenser betätigt und Turnoff.
        InternalRobotStateMachineStartRequest,          //Starten der Zustandsmaschine im Robotprogramm

        /// <summary>
        /// The three signal levels describe the acknowledgement received from the robot one layer
        /// below.
        /// </summary>
        SignalRobotCommunicationNone,       //Roboterkommunikation keine Quittung vom Roboter eine Ebene zuvor erhalten.
        SignalRobotCommunicationBad,        //Roboterkommunikation Quittung vom Roboter eine Ebene zuvor erhalten.
        SignalRobotCommunicationGood,       //Roboterkommunikation Quittung vom Roboter eine Ebene zuvor erhalten.

        SystemDownloadTimeout,              //Time out fuer Download ist aufgelaufen das bedeutet Burnfrequenz völlig falsch zum Roboter.
        SystemDownloadTimeinn,              //Download Timeout fuer Burnbits von Roboter angekommen.

        SystemComportSettingsRequest,       //Anfrage aktueller Systemcomportsettings.
        SystemComportSettingsAnswer         //Antwort auf Systemcomportsettings.
    }

    /// <summary>
    /// Unused takes the value 0 here as well, so a default stuIrm has no message type.
    /// </summary>
    public enum enuXrmTyp
    {
        Unused,
        /// <summary>
        /// Values are implicit ordinals, so appending keeps existing values stable, while inserting
        /// shifts every later value.
        /// </summary>
        Network,         //Message am Netzwerk gerichtet
        Program,         //Message am Robotprogramm gerichtet
        Robot,           //Message am Roboter gerichtet
        Internal,        //Message innerhalb der entsprechenden Schicht/Kanal gerichtet.
        System,          //Message am Robotersystem gerichtet (IO-Systemsenseradministration)
        Communicator,    //Message am Communicator gerichtet
        Acknowledge,     //Sende einer Quittungsantwort
        Signal           //Sende einer Signalantwort
    }

    //****************************************************************
    // DEFINITIONS
    //****************************************************************
    public delegate void dgtInternalRobotMessage(stuIrm utsIrm);
    public delegate void dgtInternalRobotMessageWithPackageNumber(stuIrm utsIrm);
    public delegate void dgtSingleCharacterSocket(byte yRxChr);
    public delegate void dgtComportSelection(string sPorNam);
    public delegate void dgtFormComportSelectOpenRequest();
    public delegate bool dgtRunVioFlowInterpreter(bool bUnu);

    public struct stuBroadcastRobotMessage
    {
        /// <summary>
        /// Each field is a single byte, so addresses, packet numbers and the checksum range from 0
        /// to 255.
        /// </summary>
        public byte yPkgStx;  //start
        public byte yPkgSdr;  //ziel
        public byte yPkgAds;  //quelle
        public byte yPkgNum;  //paketnummer
        public byte yPkgChk;  //checksumme
        public byte yPkgEtx;  //endung
    };

    /// <summary>
    /// As a value type, assigning this struct copies the fields. The yaMsgDta array reference is
    /// shared, though, so both copies see changes to its contents.
    /// </summary>
    public struct stuIrm
    {
        public byte yTgmSdr;              //Telegrammsender
        public byte yTgmAds;              //Adresse
        public byte yMsgNum;              //Message nummer
        public enuXrmTyp eMsgTyp;         //Mesage Typ
        /// <summary>
        /// eMsgTyp says which layer the message is meant for, and eMsgCmd says what it asks for or
        /// reports.
        /// </summary>
        public enuXrmCmd eMsgCmd;         //Message Kommando
        /// <summary>
        /// yMsgLen is a byte, so it can describe at most 255 data bytes. Nothing here ties it to
        /// the actual length of yaMsgDta.
        /// </summary>
        public byte yMsgLen;              //Message Laenge
        /// <summary>
        /// yaMsgDta is null in a default struct, so readers must check it before indexing.
        /// </summary>
        public byte[] yaMsgDta;           //Message Daten
        /// <summary>
        /// The state fields travel with the message, so a receiver can see the power-up and
        /// program-execution state without a separate query.
        /// </summary>
        public enuRbtPwuStmSte eRbtPwuSte;//Systemwakeupstate (21.6.06)
        public enuRbtPgeStmSte eRbtPgeSte;
    };

    /// <summary>
    /// A jump entry records where a jump sits in the robot program and which label it targets.
    /// sLblNam lets yLblAdr be filled in once that label's address is known.
    /// </summary>
    public struct stuJumpDataListItem
    {
        /// <summary>
        /// Addresses are bytes, so a program using these records cannot address more than 256
        /// locations.
        /// </summary>
        public byte yJmpAdr;
        public byte yLblAdr;
        public string sLblNam;
    };

    /// <summary>
    /// A label entry pairs a name with its byte address. Jump entries are matched to labels by
    /// sLblNam, so label names should be unique for a lookup to be unambiguous.
    /// </summary>
    public struct stuLabelDataListItem
    {
        public string sLblNam;
        public byte yLblAdr;
    };
}
