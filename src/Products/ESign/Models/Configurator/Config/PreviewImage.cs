using Newtonsoft.Json;
using IxviDor.Main.Models.Utilities;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Json;
using System.Windows.Media.Imaging;

namespace IxviDor.Products.ESign.Models.Configurator.Config
{
    /// <summary>
    /// Caches the preview bitmap of one stages parent. It finds out that the bitmap is stale by
    /// comparing a key built from the orientation and the serialized stages.
    /// </summary>
    public class PreviewImage : IDisposable
    {
        private readonly Config _config;
        private readonly StagesParentInterface _parent;
        private BitmapImage? _bitmapImage;
        private Action? _updateAction;
        private string? _updateHash;
        private bool _isDisposed = false;

        public PreviewImage(Config config, StagesParentInterface parent)
        {
            _parent = parent;
            _config = config;
        }

        /// <summary>
        /// The copy keeps the same BitmapImage reference and the same hash. It therefore reports no
        /// update until the parent's stages or the orientation change.
        /// </summary>
        public PreviewImage Duplicate()
        {
            return new PreviewImage(_config, _parent)
            {
                _bitmapImage = _bitmapImage,
                _updateHash = _updateHash
            };
        }

        /// <summary>
        /// Returns null if not prepared by PrepareImage
        /// </summary>
        public BitmapImage? GetBitmapImage()
        {
            return _bitmapImage;
        }

        /// <summary>
        /// Returns true if the stages have changed and the bitmap needs to be updated
        /// </summary>
        public bool NeedsUpdate()
        {
            // On a changed key this drops the cached bitmap and stores the new key. A second call
            // returns false, so the caller must supply the new bitmap through SetBitmapImage after
            // the first true.
            var hash = GetUpdateHash();
            if (hash != _updateHash) {
                _bitmapImage = null;
                _updateHash = hash;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the old BitmapImage with a new one and triggers the update action
        /// </summary>
        /// <param name="newBitmapImage">New Preview that ist used from know on</param>
        public void SetBitmapImage(BitmapImage newBitmapImage)
        {
            var oldBitmapImage = _bitmapImage;
            _bitmapImage = newBitmapImage;
            // The old stream is disposed only after the new bitmap is in place, so GetBitmapImage
            // never hands out the replaced one.
            oldBitmapImage?.StreamSource?.Dispose();
            _updateAction?.Invoke();
        }

        /// <summary>
        /// Function that gets called after a bitmap was updated
        /// </summary>
        public void SetOnUpdate(Action action)
        {
            _updateAction = action;
        }

        private string GetUpdateHash()
        {
            // Orientation is part of the key, so flipping the device forces a new preview even
            // when the stages are identical.
            return (_config.IsUpsideDown ? "POSITION_UPSIDE_DOWN" : "POSITION_REGULAR") + StringifyStages(_parent.GetStages());
        }
        private string StringifyStages(List<Stage> stages)
        {
            return JSON.Stringify(new DataContractJsonSerializer(typeof(List<Stage>)), stages);
        }

        public void Dispose()
        {
            // Repeated Dispose calls do nothing after the first.
            if (_isDisposed) return;

            _isDisposed = true;
            _bitmapImage?.StreamSource?.Dispose();
        }
    }
}
