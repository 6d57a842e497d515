/*
 * Plain data types with no behaviour: records of ad impressions, per-language message texts,
 * remote config fields and attribution strings, along with enums for a source type and tracking
 * authorization status. Most classes carry [Serializable] and public fields, so a serializer can
 * fill them from stored or received data.
 */
using System;
using System.Collections.Generic;

namespace ObtaTor
{
    /// <summary>
    /// Values start at 1, so a default of 0 matches no member.
    /// </summary>
    public enum SourceType
    {
	    Free = 1,
	    Ads = 2,
	    SoftCurrency = 3,
	    HardCurrency = 4,
        IAP = 5,
    }

    [Serializable]
    public class ImpressionData
    {
        public int FirstStartTimestamp;
        /// <summary>
        /// No initializer, so with new these lists stay null until assigned or deserialized.
        /// </summary>
        public List<ImpressionObject> Data;
        public List<string> AnalyzedEvents;
    }

    [Serializable]
    public class ImpressionObject
    {
        public string Type;
        public int Timestamp;
        public int CPM;
    }

    [Serializable]
    public class MoPubImpressionObject
    {
        public int cpm;
        public string appId;
        public string placeId;
    }

    // localized messages
    [Serializable]
    public class RemoteLocalizedMessages 
    {
        public string code;                                            
		public string text_en;
		public string text_ru;
		public string text_de;
		public string text_fr;
		public string text_es;
		public string text_it;
		public string text_pt;
		public string text_ja;
		public string text_zh;
		public string text_ko;
		public string text_ar;
		public string text_hi;
    }

    public class LocalizedMessage
    {
        public List<string> messages;
        public bool defaultValue;
    }

    // config
    [Serializable]
    public class RemoteConfigRuntime
    {
        public int timestamp;
        public int segment;
        public int debug;
        public int status;
	    public int gdpr_applicable;
    }

    [Serializable]
    public class RemoteConfigAdsPlace
    {
        public string place;
        public string group;
        public string status;
        public string type;
    }

    // ATT
    public enum ATTrackingAuthorizationStatus
    {
        /// <summary>
        /// Explicit numbers mean an integer cast maps by value, not by declaration order.
        /// </summary>
        NotDetermined = 0,
        SystemDenied = 1,
        Restricted = 2,
        Denied = 3,
        Authorized = 4
    }

    // attribution
    [Serializable]
    public class AttributionData
    {
        public string Attribution;
        public string AttributionToken;
    }
}
