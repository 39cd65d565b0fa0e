/*
 * Copies a channel's cache files from the set stored under one identifier to the set for the
 * context's current hash name, as cancellable progress steps. AdditionalCopyCache lists source and
 * destination pairs and filters them by the read-type flags. It then sizes every source and
 * registers one FileCopy per pair, weighted by its size. Each FileCopy streams its file in chunks,
 * exposes progress as a ratio and deletes a partial destination when cancelled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using VenusCore.Gears.Calculations;

namespace VenusCore.Gears.Contexts
{
    public class FileCopy
    {
        private long totalLength;
        private long readedLength;

        public void Copy(string src, string dest)
        {
            // The file is copied in 24 KB chunks, and the cancel flag is checked between chunks,
            // so cancelling takes effect after at most one more write.
            byte[] buffer = new byte[24 * 1024];

            using (var fsSrc = new FileStream(src, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var fsDest = new FileStream(dest, FileMode.Create, FileAccess.Write, FileShare.Read))
            {
                this.totalLength = fsSrc.Length;

                int readLength = 0;

                while (!this.IsCancel && (readLength = fsSrc.Read(buffer, 0, buffer.Length)) > 0)
                {
                    fsDest.Write(buffer, 0, readLength);
                    readedLength += readLength;
                }
                // ここで直しているのはおかしい。
                // 進捗正しくはおかしなことになっているかも。
                this.readedLength = this.totalLength;
            }

            // Runs after both streams are closed, so the partial destination can be deleted.
            if (this.IsCancel && File.Exists(dest))
            {
                File.Delete(dest);
            }
        }

        public bool IsCancel { get; set; }

        public double Progress
        {
            get
            {
                // Ratio of bytes written to total, from 0 to 1; before Copy sets the total, or for
                // an empty source, this is 0/0 and yields NaN.
                return (double)this.readedLength / this.totalLength;
            }
        }

        public void Cancel()
        {
            this.IsCancel = true;
        }
    }

    public class AdditionalCopyCache : IAdditionalReadAndCalc
    {
        /// <summary>
        /// 実際の先頭データのハッシュ値名
        /// </summary>
        private string srcFileId;

        public AdditionalCopyCache(string srcFileId)
        {
            this.srcFileId = srcFileId;
        }

        public void Add(ProgressNodeCollection collection, ChannelContext context, ReadType readType, bool isVisibleCancel)
        {
            // Materialized once so the sizes and items line up when zipped.
            var copyItems = GetCopyItemList(context, readType).ToArray();
            // FileInfo.Length throws FileNotFoundException for a missing source, before any copy
            // starts.
            var copyItemsSize = copyItems.Select(x => new FileInfo(x.Item1).Length).Zip(copyItems, (x, y) => Tuple.Create(x, y.Item1, y.Item2)).ToArray();

            long allSize = copyItemsSize.Sum(x => x.Item1);

            foreach (var item in copyItemsSize)
            {
                long blockSize = item.Item1;
                string src = item.Item2;
                string dest = item.Item3;

                var copyFile = new FileCopy();

                // The file's size share in percent times ten; for example, 30 MB of 120 MB total
                // gives 10 * 25 = 250.
                double rate = 10 * ((double)blockSize * 100 / allSize); 

                // The node's first delegate runs the copy and returns true when the wrapped result
                // reports IsLeft or the copy was cancelled; the other arguments supply progress,
                // cancellation and the weight.
                collection.Add(() => Fn.New(() =>
                {
                    copyFile.Copy(src, dest);
                    return 0;
                }).ToExceptional().IsLeft || copyFile.IsCancel, () => copyFile.Progress, copyFile.Cancel, rate, "MESSAGE_TEXT_UNDER_COPY_CACHE", isVisibleCancel);
            }
        }

        /// <summary>
        /// Monitor files are always listed, and each other group only when its flag is set; the
        /// Where condition ignores the item, so a group goes in whole or not at all.
        /// </summary>
        private IEnumerable<Tuple<string, string>> GetCopyItemList(ChannelContext context, ReadType readType)
        {
            return
                this.GetCopyItemList(context, "{0:d2}mbk.monitor.info", "{0:d2}mbk{1:d2}.monitor.cache", 01, 07)
                .Concat(this.GetCopyItemList(context, "{0:d2}mbk.linear.info", "{0:d2}mbk{1:d2}.linear.cache", 00, 07).Where(_ => (readType & ReadType.Wave) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}mbk.level.info", "{0:d2}mbk{1:d2}.level.cache", 00, 07).Where(_ => (readType & ReadType.Level) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}leq.cache", "{0:d2}mbk{1:d2}.level.cache", 00, 00).Where(_ => (readType & ReadType.Level) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}band.info", "{0:d2}mbk{1:d2}.level.band.cache", 00, 07).Where(_ => (readType & ReadType.Oct) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}leq.band.cache", "{0:d2}mbk{1:d2}.level.band.cache", 00, 00).Where(_ => (readType & ReadType.Oct) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}mbk.spec.info", "{0:d2}mbk{1:d2}.spec.cache", 00, 07).Where(_ => (readType & ReadType.FFT) > 0))
                .Concat(this.GetCopyItemList(context, "{0:d2}fft.cache", "{0:d2}mbk{1:d2}.spec.cache", 00, 00).Where(_ => (readType & ReadType.FFT) > 0))
                .ToArray();
        }

        /// <summary>
        /// Yields the info pair first, then one cache pair per level from minLv to maxLv inclusive,
        /// so 00..07 gives nine pairs and 00..00 gives two. With Ch 3, the monitor set gives
        /// 03mbk.monitor.info, then 03mbk01.monitor.cache through 03mbk07.monitor.cache.
        /// </summary>
        private IEnumerable<Tuple<string, string>> GetCopyItemList(ChannelContext context, string infoFormat, string cacheFormat, int minLv, int maxLv)
        {
            // Both sides use the same file name; only the identifier passed to GetCachePath
            // differs, srcFileId for the source and HashName for the destination.
            string srcInfo = context.Project.GetCachePath(string.Format(infoFormat, context.Parameter.Ch), this.srcFileId);
            string destInfo = context.Project.GetCachePath(string.Format(infoFormat, context.Parameter.Ch), context.Parameter.HashName);
            yield return Tuple.Create(srcInfo, destInfo);

            for (int lv = minLv; lv <= maxLv; lv++)
            {
                string src = context.Project.GetCachePath(string.Format(cacheFormat, context.Parameter.Ch, lv), this.srcFileId);
                string dest = context.Project.GetCachePath(string.Format(cacheFormat, context.Parameter.Ch, lv), context.Parameter.HashName);
                yield return Tuple.Create(src, dest);
            }
        }
    }
}
