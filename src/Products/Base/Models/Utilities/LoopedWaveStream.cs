/*
 * Wraps an NAudio WaveStream so that reads run from its end back to its start, making playback
 * repeat indefinitely. Format, length and position are those of the source, and disposing the
 * wrapper also disposes the source.
 */
using NAudio.Wave;

namespace IxviDor.Products.Base.Models.Utilities
{
    public class LoopedWaveStream : WaveStream
    {

        private WaveStream source;

        public LoopedWaveStream(WaveStream source)
        {
            this.source = source;
        }

        public override WaveFormat WaveFormat
        {
            get { return source.WaveFormat; }
        }

        public override long Length
        {
            get { return source.Length; }
        }

        public override long Position
        {
            get { return source.Position; }
            set { source.Position = value; }
        }

        protected override void Dispose(bool disposing)
        {
            source.Dispose();
            base.Dispose(disposing);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            var bytesRead = 0;
            while (bytesRead < count)
            {
                // With a 100-byte source at position 90 and a count of 30, the first read gives 10
                // bytes, the next gives 0 and rewinds, and the third gives the remaining 20.
                var read = source.Read(buffer, offset + bytesRead, count - bytesRead);
                if (read == 0)
                {
                    // A source that yields nothing even from its start would loop forever, so the
                    // loop stops and returns what it has read so far.
                    if (source.Position == 0)
                    {
                        // something wrong with the source stream
                        break;
                    }
                    source.Position = 0;
                }
                bytesRead += read;
            }
            return bytesRead;
        }
    }
}
