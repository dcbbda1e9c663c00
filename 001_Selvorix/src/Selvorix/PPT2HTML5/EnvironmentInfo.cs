/*
 * Reports whether PowerPoint is available and which version it is, as a serializable value whose
 * properties only its constructors can set.
 */
using System;
using Microsoft.Win32;
using System.Runtime.CompilerServices;

namespace Selvorix.PPT2HTML5
{
    [Serializable]
    public class EnvironmentInfo
    {
        public bool IsPowerPointInstalled {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }
        public PowerPointVersion? PowerPointVersion {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// This depends only on IsPowerPointInstalled; the version plays no part in readiness.
        /// </summary>
        public bool ReadyToConvertion {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                return (IsPowerPointInstalled);
            }
        }

        /// <summary>
        /// Leaves IsPowerPointInstalled false and PowerPointVersion null, so ReadyToConvertion is
        /// false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EnvironmentInfo()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal EnvironmentInfo(bool isPowerPointInstalled, 
            PowerPointVersion? powerPointVersion, 
            string powerPointInstalledPath)
        {
            IsPowerPointInstalled = isPowerPointInstalled;
            PowerPointVersion = powerPointVersion;
        }

    }
}
