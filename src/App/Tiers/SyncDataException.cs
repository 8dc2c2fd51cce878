/*
 * Raised for bad or missing user and access-level data during a sync pass.
 */
using System;

namespace App.Tiers
{
    public class SyncDataException : Exception
    {
        public SyncDataException(string message) : base(message)
        { }
    }
}
