/*
 * Defines the writer's exceptions. A base exception carries a cancel flag, and an engine error's
 * code sets one kind flag. Device errors have fixed messages for media and tray states, and
 * DriveProxy.Lock turns them into DriveLockException codes.
 */
using System;

namespace Authoring.BDWriter
{
    public class BDWriterException : Exception
    {
        public BDWriterException(string msg) : base(msg)
        {
        }

        /// <summary>
        /// False unless set; AuthorScriptException sets it for a cancelled engine call, and
        /// ProxyException copies it.
        /// </summary>
        private bool mIsCancelled = false;

        public bool IsCancelled
        {
            get { return this.mIsCancelled; }
            set { this.mIsCancelled = value; }
        }    
    }

    /// <summary>
    /// An engine error: the engine's message, flagged by the kind of error.
    /// </summary>
    public class AuthorScriptException : BDWriterException
    {
        private bool mIsHardwareError = false;
        private bool mIsCapacityError = false;
        private bool mIsStreamError = false;

        /// <summary>
        /// The message is the engine's for its last error; the code sets the flag it stands for.
        /// </summary>
        internal unsafe AuthorScriptException(int error, AS_Object* obj) : base(Module1.GetAuthorErrorText())
        {
            // The message is fetched from the engine while the base is built, before this switch
            // runs. Codes other than the four listed leave every flag false; for example,
            // CapacityError sets only IsCapacityError, which ProxyException passes on.
            switch ((AS_Error)error)
            {
                // The cancel flag lives in the base class, so it is set through the base's
                // property.
                case AS_Error.Cancelled: this.IsCancelled = true; break;
                case AS_Error.CapacityError: this.mIsCapacityError = true; break;
                case AS_Error.HardwareError: this.mIsHardwareError = true; break;
                case AS_Error.StreamError: this.mIsStreamError = true; break;
            }
        }

        internal bool IsHardwareError
        {
            get { return this.mIsHardwareError; }
            set { this.mIsHardwareError = value; }
        }

        internal bool IsCapacityError
        {
            get { return this.mIsCapacityError; }
            set { this.mIsCapacityError = value; }
        }

        internal bool IsStreamError
        {
            get { return this.mIsStreamError; }
            set { this.mIsStreamError = value;  }
        }
    }

    /// <summary>
    /// Base of the device states; DriveProxy.Lock maps a plain DeviceError to the DEFAULT lock
    /// code.
    /// </summary>
    public class DeviceError : BDWriterException
    {
        public DeviceError(string msg) : base(msg)
        {
        }
    }

    public sealed class MediaWriteProtected : DeviceError
    {
        public MediaWriteProtected() : base("Media write protected")
        {
        }
    }

    public sealed class MediaIncompatible : DeviceError
    {
        public MediaIncompatible() : base("Media incompatible")
        {
        }
    }

    public sealed class MediaNotPresent : DeviceError
    {
        public MediaNotPresent() : base("Media not present")
        {
        }
    }

    public sealed class TrayOpen : DeviceError
    {
        /// <summary>
        /// The message is the fixed word "TrayOpen"; DriveProxy.Lock reports this as MEDIA_ERROR.
        /// </summary>
        public TrayOpen() : base("TrayOpen")
        {
        }
    }
}
