/*
 * Pairs a target directory with a ChangeLocationAction value for a location change; both are fixed
 * at construction and exposed read-only.
 */
using System;
using System.IO;

namespace DatabaseManager.Location
{
    class ChangeLocationInfo
    {
        private DirectoryInfo newLocation;
        private ChangeLocationAction changeLocationAction;

        /// <summary>
        /// Arguments are stored as given, without checks, so either may be null.
        /// </summary>
        public ChangeLocationInfo(DirectoryInfo newLocation, ChangeLocationAction changeLocationAction)
        {
            this.newLocation = newLocation;
            this.changeLocationAction = changeLocationAction;
        }

        public DirectoryInfo NewLocation
        {
            get { return newLocation; }
        }

        public ChangeLocationAction Action
        {
            get { return changeLocationAction; }
        }

    }
}
