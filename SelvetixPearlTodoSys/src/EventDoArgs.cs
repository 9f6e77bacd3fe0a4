/*
 * Event arguments that pair an Event with the emEventDoType telling handlers what kind of change a
 * view made to it.
 */
using System;
using Selvetix.PearlTodo.Entity;

namespace Selvetix.PearlTodo.Sys
{
    /// <summary>
    /// 视图界面修改事件触发相关类
    /// </summary>
    public sealed class EventDoArgs : EventArgs
    {
        public Event theEvent;

        public emEventDoType handleType;

        /// <param name="doType">触发修改类型</param> 
        public EventDoArgs(Event ev, emEventDoType doType)
        {
            theEvent = ev;
            handleType = doType;
        }
    }
}
