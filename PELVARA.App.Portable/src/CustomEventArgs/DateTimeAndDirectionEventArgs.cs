/*
 * Pairs a point in time with a direction taken from the API's Journey type, both get-only and set
 * once by the constructor.
 */
using System;
using PELVARA.Api.DTO;
using Journey = PELVARA.Api.DTO.Journey;

namespace PELVARA.App.Portable.CustomEventArgs
{
    public class DateTimeAndDirectionEventArgs : EventArgs
    {
        public Journey.Direction Direction { get; }
        public DateTime DateTime { get; }        

        public DateTimeAndDirectionEventArgs(DateTime dateTime, Journey.Direction direction)
        {
            Direction = direction;
            DateTime = dateTime;
        }
    }    
}
