/*
 * Period choices numbered 0 to 9; Week, Today and ThisYear follow Range, so the order doesn't
 * track span size.
 */
using System;

namespace TordeMex
{
    public enum DatePeriod
    {

        None = 0,

        After = 1,

        Before =2,

        Day = 3,

        Forthnight = 4,
 
        Month = 5,

        Range = 6,

        Week = 7,
        Today = 8,
        ThisYear = 9
        
        

    }

}
