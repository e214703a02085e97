using System;
using System.Collections.Generic;
using System.Drawing;

namespace Authoring.BDWriter {
    sealed class DriveLock : IDisposable {
        unsafe Device *device;
        readonly Target target;
        /// <summary>
        /// Copies the pointer, deletes it if set, then clears the field, so a second call does
        /// nothing.
        /// </summary>
        unsafe void releaseDevice () {
            var temp = device;
            if ((null != temp))
                Module1.DeleteDevice(temp, 1);
            device = null;
        }

        /// <summary>
        /// The pointer is valid only until this lock is disposed, because disposal deletes the
        /// device and clears the field.
        /// </summary>
        internal unsafe AS_Device *getDevice () {
            return Module1.CastToAsDevice(device);
        }
        /// <summary>
        /// Only the disposing path releases the device; a call with false leaves it alone.
        /// </summary>
        protected void Dispose (bool disposing) {
            if (disposing) releaseDevice();
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    sealed class Writer : IDisposable {
#pragma warning disable 0169
       internal struct Button {
            public Point Position { get; set; }
            public string Overlay { get; set; }
        }
        internal struct ChapterButton {
            public Button  button { get; set; }
            public int movieIndex { get; set; }
        }

        internal class TopMenuData {
            public string BackgroundMovie { get; set; }
            public Button PlayButton { get; set; }
            public Button ChapterButton { get; set; }
        }

        internal class ChapterMenuData {
            public string BackgroundMovie { get; set; }
            public List<ChapterButton> ChapterButtons { get; set; }
            public Button TopButton { get; set; }
            public Button PrevButton { get; set; }
            public Button NextButton { get; set; }
            /// <summary>
            /// Nullable because a template may have no first button; null means the chapter menu
            /// gets none.
            /// </summary>
            public Button? FirstButton { get; set; }
        }

        internal enum Type {
            BDMV,
            AVCHD
        }
        
        bool eject;

        internal bool Eject {
            get { return eject; }
            set { eject = value; }
        }

        bool skipMenuOnFirstPlay;

        internal bool SkipMenuOnFirstPlay {
            get { return skipMenuOnFirstPlay; }
            set { skipMenuOnFirstPlay = value; }
        }

        RepeatMode repeatMode;
        internal RepeatMode RepeatMode {
            get { return repeatMode; }
            set { 
                repeatMode = value; 
            }
        }

        string volumeLabel;
        internal String VolumeLabel {
            get { return volumeLabel; }
            set { volumeLabel = value; }
        }

        event Action<double> progressHandler;
        internal event Action<double> Progress {
            add { progressHandler += value; }
            remove { progressHandler -= value; }
        }
        /// <summary>
        /// Reads the delegate into a local so a handler removed between the null check and the call
        /// cannot cause a null invocation.
        /// </summary>
        protected void raise_Progress (double value0) {
            var temp = progressHandler;
            if ((null != temp)) temp(value0);
        }

        event Action<string> messageHandler;
        internal event Action<string> Message {
            add { messageHandler += value; }
            remove { messageHandler -= value; }
        }
        protected void raise_Message (string value0) {
            var temp = messageHandler;
            if ((null != temp)) temp(value0);
        }
        void onProgress (double progress) {
            raise_Progress(progress);
        }

        void onMessage (String message) {
            raise_Message(message);
        }

        unsafe WriterResource *resource;
        void disposeManaged () {
            freeResource();
        }

        /// <summary>
        /// Clears the field after destroying the resource, so repeated disposal is harmless.
        /// </summary>
        unsafe void freeResource () {
            var temp = resource;
            if ((null != temp))
               Module1.DestroyWriterResource(temp, 1);
            resource = null;
        }
        /// <summary>
        /// Both paths end in freeResource, so the native resource is released whether or not
        /// disposal is explicit.
        /// </summary>
        protected void Dispose (bool disposing) {
            if (disposing) disposeManaged();
            else freeResource();
        }

        public void Dispose () {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
