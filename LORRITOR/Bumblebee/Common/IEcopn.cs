using System;

namespace LORRITOR.Bumblebee.Common
{
    public interface IEcopn
    {
        /// <summary>
        /// Returns the ecopn representation of an Ecopn enabled object
        /// </summary>
        String ToEcopn();
    }
}
