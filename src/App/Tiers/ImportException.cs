/*
 * Error type carrying a readable message for failed import steps.
 */
using System;

namespace App.Tiers
{
    public class ImportException : Exception
    {
        public ImportException(string message) : base(message)
        {
        }
    }
}
