/*
 * Row shape for a published article or message: author, receiver type and receiver id, and a
 * start-to-end display window beside its creation time.
 */
using System;

namespace Torvavan.TradeEngine.Model
{
    public class view_artical
    {
        public int articalID { get; set; }

        public int userID { get; set; }

        public string title { get; set; }

        public string content { get; set; }

        public int authorID { get; set; }

        public string authorName { get; set; }

        public int receiverType { get; set; }

        public int receiver { get; set; }

        /// <summary>
        /// No check keeps startTime before endTime.
        /// </summary>
        public DateTime startTime { get; set; }

        public DateTime endTime { get; set; }

        public DateTime creatTime { get; set; }

  
       
    }

}
