namespace Authoring.BDWriter {
    public sealed partial class CreatorProxy {
        /// <summary>
        /// The first movie creates the writer and hands it the creator's settings as they are
        /// then; later calls do nothing.
        /// </summary>
        void maybeCreateWriter () {
            if (null != writer)
                return;
            writer = new Writer(type);
            writer.VolumeLabel = volumeLabel;
            writer.Eject = eject;
            writer.SkipMenuOnFirstPlay = skipMenuOnFirstPlay;
            writer.RepeatMode = (RepeatMode)repeatMode;
            writer.IsNtsc = isNtsc;
            writer.IsCancelled = isCancelled;
            writer.Progress += onProgress;
            writer.Message += onMessage;
        }
    }
}
