/*
 * Holds a thread's creation time and numeric id as two settable properties.
 */
using System;

namespace HuaweiNet
{
    public class MethodParameters
    {
        public DateTime ThreadCreated { get; set; }

        public int ThreadId { get; set; }
    }
}
