/*
 * Enumerations for the device protocol layer: status codes, numeric message identifiers, notify
 * module IDs, and codes for connection, device type and role, audio channel, link, dongle mode,
 * MMI state, package type and product category. The types only give names to integers, so each
 * member's number is what counts whenever a value is cast to or from raw data. Several enums put
 * UNKNOWN at -1 so that the remaining members count from 0. Others make a real member 0, and that
 * member becomes the value of any uninitialized field of that type.
 */
namespace IxlaZa.Protocol
{
    public enum StatusCode
    {
        STATUS_SUCCESS = 0,
        STATUS_DFU_SUCCESS,
        STATUS_TIMEOUT,
        STATUS_CANCEL,
        STATUS_FAIL,
        STATUS_REBOOT,
        STATUS_RECONNECT,
        STATUS_CONNECT,
        STATUS_DISCONNECT,
        STATUS_NOTIFY,
        STATUS_UPDATING,
        /// <summary>
        /// STATUS_UPDATING takes 10 implicitly, so the explicit 11 keeps the run unbroken from 0 to
        /// 13.
        /// </summary>
        STATUS_INIT = 11,
        STATUS_PROCESS = 12,
        STATUS_COMMAND_FAIL = 13,
        STATUS_UNKNOWN = -1
    }

    /// <summary>
    /// IDs are grouped in bands of thousands and are written in hex or decimal interchangeably:
    /// 0x03E9 is 1001, 0x0BB9 is 3001, 0x2710 is 10000 and 0x4E20 is 20000.
    /// </summary>
    public enum MessageID
    {
        UNKNOWN = -1,
        NOTIFY_FROM_DEVICE = 0,
        FW_VERSION = 0x0001,
        DEVICE_NAME = 0x03E9,
        /// <summary>
        /// Many setters sit one above their query, as with DEVICE_NAME 1001 and SET_DEVICE_NAME
        /// 1002, and MULTI_AI_STATUS 1004 and SET_MULTI_AI_STATUS 1005.
        /// </summary>
        SET_DEVICE_NAME = 0x03EA,
        /// <summary>
        /// Decimal 1003 is 0x03EB, directly after SET_DEVICE_NAME 0x03EA.
        /// </summary>
        ANC_STATUS = 1003,        
        MULTI_AI_STATUS = 1004,
        SET_MULTI_AI_STATUS = 1005,
        FIND_ME_STATUS = 1006,
        SET_FIND_ME_STATUS = 1007,
        TWS_STATUS = 1009, // get TWS connected (True/False)
        SEALING_STATUS = 0x03F2,
        DEVICE_INFO = 0x03F4,        
        BATTERY_STATUS = 1013,
        SMART_SWITCH_STATUS = 1016,
        SET_SMART_SWITCH_STATUS = 1017,        
        DYNAMIC_LR_STATUS = 1019,

        /// <summary>
        /// The band starts at 1500, and 0x05DD is 1501. Each SET_ value here follows its query by
        /// one, up to SET_VOICE_PROMPTS_STATUS 0x05E7, which is 1511.
        /// </summary>
        TOUCH_STATUS = 1500,
        SET_TOUCH_STATUS = 0x05DD,
        AUTO_PAUSE = 0x05DE,
        SET_AUTO_PAUSE = 0x05DF,
        AUTO_POWER_OFF = 0x05E0,
        SET_AUTO_POWER_OFF = 0x05E1,
        SIDETONE_LEVEL = 1506,
        SET_SIDETONE_LEVEL = 0x05E3,
        SIDETONE_STATE = 1508,  // 0x05E4
        SET_SIDETONE_STATE = 0x05E5,
        VOICE_PROMPTS_STATUS = 0x05E6,
        SET_VOICE_PROMPTS_STATUS = 0x05E7,

        /// <summary>
        /// 0x0BB9 is 3001, so RUNNING_PEQ_STATUS 3002 follows it directly and SET_EQ_INDEX 0x0BBB
        /// is 3003.
        /// </summary>
        PEQ_INFO = 0x0bb9,
        RUNNING_PEQ_STATUS = 3002,
        SET_EQ_INDEX = 0x0BBB,
        REALTIME_UPDATE_EQ = 0x0BBC,
        SAVE_EQ_STATUS = 0x0BBD,

        GESTURE_INFO = 0x0FA1,
        SET_GESTURE_STATUS = 0x0FA2,

        ANTENNA_INFO = 0x1389,
        MMI_STATE = 0x138A,
        HANDLE_PHONE_STATUS = 0x138B,
        SET_FACTORY_RESET = 0x138C,
        DONGLE_RSSI = 0x138D,

        /// <summary>
        /// 0x1770 is 6000; this band opens with the GET and SET balance pair.
        /// </summary>
        GET_GAME_CHAT_BALANCE_SETTINGS = 0x1770,
        SET_GAME_CHAT_BALANCE_SETTINGS = 0x1771,
        GAME_CHAT_RATIO = 0x1772,
        GAME_MIC_VOLUME = 0x1773,

        ADVANCED_PASSTHROUGH_STATUS = 0x1B58,
        SET_ADVANCED_PASSTHROUGH_STATUS = 0x1B59,
        ENVIRONMENT_DETECTION_INFO = 0x1B5A,
        ENVIRONMENT_DETECTION_STATUS = 0x1B5B,
        SET_ENVIRONMENT_DETECTION_STATUS = 0x1B5C,

        AUDIO_FEATURE_CAPABILITY = 0x2328,
        CHIP_SETTING = 0x2329,
        DEVICE_TYPE = 0x232A,
        AGENT_CHANNEL = 0x232B,

        /// <summary>
        /// 0x270F is 9999, one below PROGRESS 0x2710 (10000). That value opens the band of
        /// progress, connection and result events, which runs through 0x2721.
        /// </summary>
        SEND_CUSTOM_CMD = 0x270F,
        PROGRESS = 0x2710,
        NORMAL = 0x2711,
        TASK_TIMEOUT_RETRY = 0x2712,
        QUERY_SINGLE_FOTA_INFO = 0x2713,
        QUERY_DUAL_FOTA_INFO = 0x2714,
        DEVICE_CANCEL = 0x2715,
        DFU_PING = 0x2716,
        RECONNECT = 0x2717,
        CONNECT = 0x2718,
        COMMIT = 0x2719,
        FOTA_STATUS = 0x271A,
        INTEGRITY_CHECK_SUCCESS = 0x271B,
        DFU_SUCCESS = 0x271C,
        DFU_FAIL = 0x271D,
        DFU_USER_CANCEL = 0x271E,
        BATTERY_LOW = 0x271F,
        READ_WRITE_ERROR = 0x2720,
        LOG_DUMP_PROGRESS = 0x2721,

        /// <summary>
        /// 0x36B0 is 14000 and 0x3A98 is 15000; the LEA IDs fill these two bands.
        /// </summary>
        LEA_DONGLE_STREAM_MODE = 0x36B0,
        SET_LEA_DONGLE_STREAM_MODE = 0x36B1,

        LEA_SCAN_NOTIFICATION = 0x3A98,
        LEA_GET_REMOTE_DEVICE_LIST = 0x3A99,
        LEA_REMOTE_CONNECTED = 0x3A9A,
        LEA_REMOTE_DISCONNECTED = 0x3A9B,
        LEA_GET_REMOTE_DEVICE_STATUS = 0x3A9C,
        LEA_GET_AUDIO_ACTIVE_DEV = 0x3A9D,

        LEA_GET_AUDIO_BROADCAST_DEV = 0x3A9E,
        LEA_REMOVE_PAIRED_RECORD = 0x3A9F,
        LEA_GET_LINK_TYPE = 0x3AA0,

        LEA_GET_DONGLE_MODE = 0x3AA1,      // Dual || BT || LE
        LEA_SET_DONGLE_MODE = 0x3AA2,      // Dual || BT || LE
        LEA_DONGLE_BIS_NAME = 0x3AA3,     // BIS name
        LEA_DONGLE_BIS_QOS = 0x3AA4,     // BIS QOS
        LEA_DONGLE_BIS_CODE = 0x3AA5,     // BIS PININ

        /// <summary>
        /// 0x4E20 is 20000, and the band continues without a gap to INIT_FINISHED 0x4E33, which is
        /// 20019.
        /// </summary>
        MCU_COMMIT = 0x4E20,              // [MCU_FOTA] Send for headset MCU
        MCU_CHECK_INTEGRITY = 0x4E21,              // [MCU_FOTA] Send for headset MCU
        MCU_STATE = 0x4E22,              // [MCU_FOTA] Send for headset MCU
        MCU_UPDATE_SUCCESS = 0x4E23,              // [MCU_FOTA] Send for headset MCU

        UNKNOWN_NOTIFY_FROM_DEVICE = 0x4E24,
        CUSTOM_READ_NV = 0x4E25,
        CUSTOM_WRITE_NV = 0x4E26,
        CUSTOM_RACE = 0x4E27,
        WEAR_DETECTION_MIC_ONOFF = 0x4E28,
        BUSY_LIGHT_STATUS = 0x4E29,

        UC_PROFILE = 0x4E2A,
        UC_APP_STATUS = 0x4E2B,
        NOTIFICATION_ACTIVATION = 0x4E2C,
        NOTIFICATION_MAP = 0x4E2D,

        TELEMETRY_DATA = 0x4E2E,
        LOOPBACK_DATA = 0x4E2F,
        VOICE_GUIDANCE = 0x4E30,

        DIS_INFORMATION = 0x4E31,
        BT_MULTI_HOST_NAME = 0x4E32,
        INIT_FINISHED = 0x4E33,

        /// <summary>
        /// 0x7530 is 30000, apart from every other band.
        /// </summary>
        SKIP_TIMEOUT = 0x7530,
    }

    public enum GardavexNotifyModuleId
    {
        NOTIFY_EQ_INDEX = 0,
        NOTIFY_ANC_STATUS = 5,
        NOTIFY_CUSTOMER_BASE = 100,
        /// <summary>
        /// Implicit members count on from the explicit value before them, so NOTIFY_AGENT_BATTERY
        /// is 101 and NOTIFY_AWS_STATE is 104.
        /// </summary>
        NOTIFY_AGENT_BATTERY,
        NOTIFY_PARTNER_BATTERY,
        NOTIFY_BOX_BATTERY,
        NOTIFY_AWS_STATE,

        NOTIFY_TOUCH_STATE = 200,
        NOTIFY_SIDETONE_LEVEL = 206,
        /// <summary>
        /// NOTIFY_SIDETONE_ONOFF takes 207 implicitly.
        /// </summary>
        NOTIFY_SIDETONE_ONOFF,

        NOTIFY_MMI_STATE = 301,

        NOTIFY_RHO = 401,
    };

    /// <summary>
    /// After NONE at 0, the modes count from 1 to 4 in declaration order, so reordering them
    /// changes their numbers.
    /// </summary>
    public enum GardavexConnectionMode
    {
        NONE = 0,
        MULTI_DEVICES,
        COEXIST,
        SINGLE,
        COEXIST_MULTI_DEVICES
    }

    public enum GardavexConnectionStatus
    {
        UNKNOWN = -1,
        DISCONNECTED = 0,
        CONNECTED = 1,
    }

    public enum ConnectionProtocol
    {
        PROTOCOL_UNKNOWN = 0,
        /// <summary>
        /// Each protocol is a separate bit (1, 16, 256, 4096, 65536), so several can be combined
        /// with bitwise OR and tested with AND, while PROTOCOL_UNKNOWN has no bits set.
        /// </summary>
        PROTOCOL_BLE = (1 << 0),
        PROTOCOL_SPP = (1 << 4),
        PROTOCOL_WIFI = (1 << 8),
        PROTOCOL_CABLE = (1 << 12),
        PROTOCOL_USB = (1 << 16),
    }

    /// <summary>
    /// SPP is 0, so an uninitialized SDKConnProtocol reads as SPP, not as UNKNOWN, which is 5.
    /// </summary>
    public enum SDKConnProtocol
    {
        SPP = 0,
        GATT,
        UART,
        HID,
        PC_BLE,
        UNKNOWN,
    }

    /// <summary>
    /// With UNKNOWN at -1, HEADSET is 0, EARBUDS 1 and DONGLE 2, the same numbers as the matching
    /// GardavexFotaPackageType members.
    /// </summary>
    public enum GardavexDeviceType
    {
        UNKNOWN = -1,
        HEADSET,
        EARBUDS,
        DONGLE
    }

    /// <summary>
    /// Members count from LOCAL at 0 to BLE_TWS at 10 in declaration order, so inserting a member
    /// renumbers every member after it.
    /// </summary>
    public enum GardavexDeviceControlEnum
    {
        LOCAL,                  // Connect to self device
        REMOTE,                 // Connect to peer device
        LOCAL_RELAY_TO_PARTNER,
        REMOTE_RELAY_TO_PARTNER,// Connect to peer device relay to another peer (ex: RACE cmd for Apollo)
        DUAL,                   // Connect to both of self and peer device
        TWS,
        REMOTE_DUAL,
        BTHID,
        BTHID_TWS,
        BLE,
        BLE_TWS,
    }

    /// <summary>
    /// Roles use separate bits of the high nibble. UNKNOWN is 0xFF and NONE is 0, so a default role
    /// reads as NONE.
    /// </summary>
    public enum GardavexDeviceRole
    {
        UNKNOWN = 0xFF,
        NONE = 0x00,
        CLIENT = 0x10,
        PARTNER = 0x20,
        AGENT = 0x40
    }

    public enum GardavexAudioChannel
    {
        UNKNOWN = -1,
        LEFT,
        RIGHT,
    }

    /// <summary>
    /// ACCEPT is 0, so a default HandlePhoneType is ACCEPT.
    /// </summary>
    public enum HandlePhoneType
    {
        ACCEPT,
        REJECT,
        END,
    }

    public enum AncFilter
    {
        OFF = 0,
        ANC1,
        ANC2,
        ANC3,
        PassThrough1,
        PassThrough2,
        PassThrough3,
        ANC4
    }

    /// <summary>
    /// GAMEPAD jumps to 8 after BT at 3, leaving 4 through 7 unnamed.
    /// </summary>
    public enum GardavexLinkType
    {
        NONE = 0,
        LEA,
        ULL,
        BT,
        GAMEPAD = 8,
    }

    /// <summary>
    /// No member is 0, so a zero or default value names no mode. The values are also declared out
    /// of numeric order.
    /// </summary>
    public enum GardavexDongleMode
    {
        DUAL_MODE = 0x0c,
        BT_MODE = 0x09,
        LEA_MODE = 0x02,
    }

    /// <summary>
    /// STEREO_LEFT is 1 and STEREO_RIGHT is 2, whereas GardavexAudioChannel uses 0 and 1. A direct
    /// cast therefore turns its LEFT into NONE_CHANNEL and its RIGHT into STEREO_LEFT.
    /// </summary>
    public enum AudioChannel
    {
        UNKNOWN = -1,
        NONE_CHANNEL = 0x00,
        STEREO_LEFT = 0x01,
        STEREO_RIGHT = 0x02,
    }

    /// <summary>
    /// States jump from 0x0A to 0x10 and from 0x10 to 0x18. TOTAL_STATE_NO, 0x20, is one past the
    /// highest state, 0x1F.
    /// </summary>
    public enum GardavexMmiState
    {
        BT_OFF = 0x00,
        DISCONNECTED = 0x01,
        CONNECTABLE = 0x02,
        CONNECTED = 0x03,
        HFP_INCOMING = 0x04,
        HFP_OUTGOING = 0x05,
        HFP_CALLACTIVE = 0x06,
        HFP_CALLACTIVE_WITHOUT_SCO = 0x07,
        HFP_TWC_INCOMING = 0x08,
        HFP_TWC_OUTGOING = 0x09,
        HFP_MULTITPART_CALL = 0x0A,
        WIRED_MUSIC_PLAY = 0x10,
        A2DP_PLAYING = 0x18,
        STATE_HELD_ACTIVE = 0x19,
        STATE_FIND_ME = 0x1A,
        STATE_VA = 0x1B,
        ULTRA_LOW_LATENCY_PLAYING = 0x1C,
        STATE_RESERVED5 = 0x1D,
        STATE_RESERVED6 = 0x1E,
        STATE_RESERVED7 = 0x1F,
        TOTAL_STATE_NO = 0x20,
    }

    /// <summary>
    /// ALL, 0x05, follows the individual package types 0x00 to 0x04.
    /// </summary>
    public enum GardavexFotaPackageType
    {
        UNKNOWN = -1,
        HEADSET = 0x00,
        EARBUDS = 0x01,
        DONGLE = 0x02,
        SPEAKER = 0x03,
        GAMEPAD = 0x04,
        ALL = 0x05,
    }

    /// <summary>
    /// With UNKNOWN at -1, the categories count from 0 to 2.
    /// </summary>
    public enum GardavexProductCategory
    {
        UNKNOWN = -1,
        AB158x_Dual_Chip_Master,
        AB1565_dual_chip,
        AB157x_Speaker,
    }
}
