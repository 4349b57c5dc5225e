/*
 * Picks the logger LogManager.GetLogger returns; File also labels FileLogger's header.
 */
using System;

namespace Meldetra.Logger
{
    public enum LoggerType
    {
        Database = 0,
        File = 1,
        Console = 2
    }
    
}
