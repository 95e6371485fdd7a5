/*
 * Parses a JSON description of a media item, copying selected top-level fields into the supplied
 * properties cache and turning each entry of its "formats" array into a StreamDef appended to
 * m_vStreams. parse returns 0 on success, 2 for null or empty input, and 1 when parsing or any
 * value conversion throws, with the message then readable through getLastError. parse itself does
 * not clear m_vStreams, so streams from earlier calls, or added before a failure, stay in the
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static DVDVideoSoft.Utils.VssHelpers;
using DVDVideoSoft.Utils;
using static DVDVideoSoft.dlhpr_extern;
using Newtonsoft.Json.Linq;

namespace FreeAllDownload
{
    public class VideoInfoDeserializer
    {
        IPropsCache m_propsCache;

        string m_lastError;

        public List<StreamDef> m_vStreams;
        public string getLastError() { return m_lastError; }
        public VideoInfoDeserializer(IPropsCache propsCache)
        {
            m_propsCache = propsCache;
            m_vStreams = new List<StreamDef>();
        }
        static char[] m_cQuote = { '"' };
        /// <summary>
        /// Trims double quotes from both ends and turns each escaped "\/" into "/", so "\"a\/b\""
        /// becomes a/b.
        /// </summary>
        string DropQuotes(string e)
        {

            return e.Trim(m_cQuote).Replace(@"\/", "/");
        }
       public uint parse(string sIn)
       {
            m_lastError = null;

            // Empty input returns before the try block, so m_lastError stays null.
            if( null == sIn || 0 == sIn.Length) return 2;

            try
            {
                sIn = sIn.Replace("\\/", "/");
                JObject jo = JObject.Parse(sIn);

                string key = "title";
                if (null != jo[key]) {
                    m_propsCache.set(key, DropQuotes(jo[key].ToString()));
                }
                key = "fmt_list";

                // Without a "formats" array the loop throws, so parse returns 1 and none of the
                // fields after it are cached, although the title already was.
                JArray ja = (JArray)jo["formats"];
                foreach (JToken curToken in ja.Children())
                {
                    // Fields missing from an entry keep these defaults: bitrates 0, format type
                    // -1, format id 0, size -1.
                    uint	lbr = 0, ibr = 0;
                    string url = "";
                    long sz = -1;
                    int formatid = -1, fmtid = 0;

                    key = "url";
                    if (null != curToken[key])
                    {
                        url = DropQuotes(curToken[key].ToString());
                    }

                    key = "formatType";
                    if (null != curToken[key])
                    {
                        formatid = (int)(curToken[key]);
                    }

                    key = "formatId";
                    if (null != curToken[key])
                    {
                        fmtid = (int)(curToken[key]);
                    }

                    key = "contentLength";
                    if (null != curToken[key])
                    {
                        sz = (long)(curToken[key]);
                        // A negative length is clamped to 0, so only a missing length reaches the
                        // ulong cast as -1, which in an unchecked context becomes
                        // 18446744073709551615.
                        if (sz < 0)
                            sz = 0;
                    }

                    key = "bitrate";
                    if (null != curToken[key])
                    {
                        lbr = (uint)(curToken[key]);
                    }

                    key = "averageBitrate";
                    if (null != curToken[key])
                    {
                        ibr = (uint)(curToken[key]);
                    }

                    // A format type of 0 is stored as 2, while a missing one stays -1.
                    if (formatid == 0)
                        formatid = 2;

                    // The substring test is case-sensitive, so a URL containing "webm" in lower
                    // case does not match "WebM".
                    bool isVideo = url.Contains("mp4") || url.Contains("3gp") || url.Contains("flv") || url.Contains("gp3d")
                        || url.Contains("mpeg") || url.Contains("Audio") || url.Contains("WebM");

                    StreamDef curVideoDef = new StreamDef(url, lbr, ibr, 0, (ulong)sz, (WebMediaFormatType)formatid, isVideo);
                    curVideoDef.FormatId = fmtid;
                    m_vStreams.Add(curVideoDef);
                  
                }

            key = "etag";
            if( null != jo[key]) {
                m_propsCache.set(key,DropQuotes(jo[key].ToString()));
            }
            key = "authuser";
            if( null != jo[key]) {
                m_propsCache.set(key,DropQuotes(jo[key].ToString()));
            }
            key = "timestamp";
            if( null != jo[key]) {
                // timestamp and hl are stored as int, so a non-integer value throws and parse
                // returns 1 with the streams already added.
                m_propsCache.set(key,(int)(jo[key]));
            }
            key = "st";
            if( null != jo[key]) {
                m_propsCache.set(key,DropQuotes(jo[key].ToString()));
            }
            key = "focEnabled";
            if( null != jo[key])  {
                m_propsCache.set(key,DropQuotes(jo[key].ToString()));
            }
            key = "ps";
            if( null != jo[key]) {
                m_propsCache.set(key,DropQuotes(jo[key].ToString()));
            }
            key = "hl";
            if( null != jo[key]) {
                m_propsCache.set(key,(int)(jo[key]));
            }

            }
            catch(Exception e)
            {
                // The inner exception's message, when there is one, goes on a second line.
                m_lastError = e.Message + (null != e.InnerException ? ("\r\n" + e.InnerException.Message) : "");
                return 1;
            }
            return 0;
        }

    }
}
