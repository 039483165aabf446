/*
 * Holds shared enums; PersonType gives each kind of person a fixed code from 2 to 8, so no member
 * equals the default 0.
 */
using System;
using System.Windows;

namespace HRMS
{
    public class clsEnums
    {
        /// <summary>
        /// Enum represents the person type
        /// </summary>
        public enum PersonType
        {
            Employee = 2,
            Consumer = 3,
            Contractor = 4,
            Advocate = 5,
            Architect = 6,
            LicenseEngineer = 7,
            StructuralEngineer = 8,
        }
    }
}
