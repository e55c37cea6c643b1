/*
 * Plain data shapes for building notifications. JDNotification holds one event under the program's
 * own field names, while JDNotificationToSendToJD, with its nested time range, event association
 * and name/value detail list, is laid out as the outgoing payload. When serialized with
 * Newtonsoft.Json, public fields are written under these lowercase names. Each constructor gives
 * every string an UNDEFINED_ marker, severity Low, every list an empty list and every time one
 * minute past DateTime.MinValue, so a field nobody set shows up as a marker rather than null.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

//added quickly for simple hydration
namespace CropRecordsJohnDeereAPICore2
{
    /// <summary>
    /// One extra detail row; both fields start as marker text, so an unfilled pair is plain to see
    /// in the output.
    /// </summary>
    public class JDNotificationNameValuePairs
    {
        public string name;
        public string value;

        public JDNotificationNameValuePairs()
        {
            name = "UNDEFINED_NAME";
            value = "UNDEFINED_VALUE";
        }
    }
    public class JDNotification
    {
        public string eventTitle;
        public string eventBodyText;
        public string eventSeverity;
        public string eventType;
        public DateTime startTimeOfEvent;
        public DateTime endTimeOfEvent;
        public List<JDNotificationNameValuePairs> listOfAdditionalDetails;
        public List<string> listOfURLs;
        

        public JDNotification()
        {
            eventTitle = "UNDEFINED_EVENT_TITLE";
            eventBodyText = "UNDEFINED_EVENT_BODY";
            eventSeverity = "Low";
            eventType = "UNDEFINED_EVENT_TYPE";
            // Year 1, January 1, 00:01 is one minute past DateTime.MinValue; a time still equal to
            // it was never assigned.
            startTimeOfEvent = new DateTime(0001, 01, 01, 00, 01, 00);
            endTimeOfEvent = new DateTime(0001, 01, 01, 00, 01, 00);
            listOfAdditionalDetails = new List<JDNotificationNameValuePairs>();
            listOfURLs = new List<string>();
        }

    }
    /// <summary>
    /// Plain DateTime values with no offset; per the note below, callers convert a local start time
    /// to GMT before setting it.
    /// </summary>
    public class JDNotificationTimeRange
    {
        //  NOTE as of 8/19/2020, JD doesn't like datetimeoffset timezones values from C#, so we do it all in GMT and doing start date local to GMT
        //      this may be completely fixed in future updates but who knows when or with what C# caveats
        public DateTime startDate;
        public DateTime endDate;

        public JDNotificationTimeRange()
        {
            startDate = new DateTime(0001, 01, 01, 00, 01, 00);
            endDate = new DateTime(0001, 01, 01, 00, 01, 00);
        }
    }
    public class JDNotificationEventAssociation
    {
        public List<JSONResponseLinkWithoutType> links;

        public JDNotificationEventAssociation()
        {
            links = new List<JSONResponseLinkWithoutType>();
        }
    }
    public class JDNotificationToSendToJD
    {
        public List<JSONResponseLinkWithoutType> links;
        public JDNotificationEventAssociation eventAssociation;
        public string title;
        public string text;
        public string severity;
        public string eventType;
        public List<JDNotificationNameValuePairs> additionalDetails;
        public JDNotificationTimeRange timeRange;

        public JDNotificationToSendToJD()
        {
            links = new List<JSONResponseLinkWithoutType>();
            eventAssociation = new JDNotificationEventAssociation();
            title = "UNDEFINED_EVENT_TITLE";
            text = "UNDEFINED_EVENT_BODY";
            severity = "Low";
            eventType = "UNDEFINED_EVENT_TYPE";
            additionalDetails = new List<JDNotificationNameValuePairs>();
            timeRange = new JDNotificationTimeRange();
        }
    }
}
