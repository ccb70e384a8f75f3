/*
 * Produces preview images for stages parents one at a time on a single Simulator placed in the
 * target control. Add queues a parent and calls Progress, which starts a capture only when none is
 * running. Each capture applies the shared config with that parent's pin combination, grabs the
 * screen at the next simulator cycle, stores the bitmap on the parent, then calls Progress again.
 * The _isCapturing flag keeps these steps from overlapping, and the constructor's finish action
 * runs whenever a capture ends with the queue empty.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using IxviDor.Products.ESign.Models.Configurator.Config;
using IxviDor.Products.ESign.Views.Items;
using Application = System.Windows.Application;

namespace IxviDor.Products.ESign.Models.Views
{
    public class ConfigPreviewQueue
    {
        /// <summary>
        /// Pending captures. Progress takes from the end, so the newest request is rendered first.
        /// </summary>
        readonly List<ConfigPreviewQueueEntry> _entries = new();
        readonly System.Action _finishAction;
        private Config _config;
        readonly Simulator _simulator;
        bool _isCapturing = false;

        public ConfigPreviewQueue(ContentControl targetControl, Config initialConfig, System.Action finishAction)
        {
            _finishAction = finishAction;
            _config = initialConfig;
            _simulator = new Simulator(_config, false, false);
            targetControl.Content = _simulator;
        }

        public void Add(StagesParentInterface stagesParent, System.Action finishAction = null)
        {
            // A parent that is already waiting is not queued twice: only its finish action is
            // replaced, and it keeps its place in the list.
            foreach (ConfigPreviewQueueEntry entry in _entries)
            {
                if (entry.StagesParent == stagesParent)
                {
                    entry.FinishAction = finishAction;
                    Progress();
                    return;
                }
            }
            _entries.Add(new ConfigPreviewQueueEntry(stagesParent, finishAction));
            Progress();
        }

        public int GetEntriesLength()
        {
            return _entries.Count;
        }

        /// <summary>
        /// Drops pending entries but leaves a capture already in flight running with the old
        /// config; the new config applies only to captures started afterwards.
        /// </summary>
        public void SetConfig(Config config)
        {
            _config = config;
            _entries.Clear();
        }

        private void Progress()
        {
            if (_isCapturing)
            {
                return;
            }

            if (_entries.Count > 0)
            {
                // Example: while X is capturing, adding A then B leaves [A, B]. After X, B is
                // captured, then A, and the finish action runs after A because the list is then
                // empty.
                ConfigPreviewQueueEntry entry = _entries[_entries.Count - 1];
                _entries.Remove(entry);
                CaptureScreen(entry);
            }
        }

        private void CaptureScreen(ConfigPreviewQueueEntry entry)
        {
            if (_isCapturing)
            {
                throw new System.Exception("Already running");
            }

            _isCapturing = true;
            // The callback is registered before the simulator receives the new config, so it is
            // already waiting when the next cycle starts.
            _simulator.OnNextCycleStart(async () =>
            {   
                await Application.Current.Dispatcher.Invoke(async () =>
                {
                    BitmapImage bitmapImage = await _simulator.CaptureScreenAsync();
                    entry.StagesParent.PreviewImage.SetBitmapImage(bitmapImage);
                    System.Diagnostics.Trace.WriteLine("Done at:" + System.DateTime.Now.Minute + ":" + System.DateTime.Now.Second + "." + System.DateTime.Now.Millisecond);
                    // The flag is cleared before the finish actions and Progress run, so Progress
                    // can start the next capture and an Add made from a finish action is not
                    // blocked.
                    _isCapturing = false;
                    entry.FinishAction?.Invoke();
                    if (_entries.Count == 0)
                    {
                        _finishAction();
                    }
                    Progress();
                });
            });
            _simulator.SetConfig(_config, entry.StagesParent.GetPreviewPinCombination());
        }
    }
}
