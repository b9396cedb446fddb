// A plain stand-in for Unity's UI, scene management, audio and post-processing API, not Unity.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent<T>
    {
        private readonly List<Action<T>> listeners = new List<Action<T>>();

        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T value) { listeners.ForEach(l => l(value)); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    /// <summary>A change of isOn calls the onValueChanged listeners, as Unity's does.</summary>
    public class Toggle : Behaviour
    {
        private bool _isOn;
        public readonly UnityEvent<bool> onValueChanged = new UnityEvent<bool>();

        public bool isOn
        {
            get { return _isOn; }
            set
            {
                if (value != _isOn)
                {
                    _isOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }

    /// <summary>The value is clamped to 0..1; a change calls the onValueChanged listeners.</summary>
    public class Slider : Behaviour
    {
        private float _value;
        public readonly UnityEvent<float> onValueChanged = new UnityEvent<float>();

        public float value
        {
            get { return _value; }
            set
            {
                float clamped = Math.Clamp(value, 0f, 1f);
                if (clamped != _value)
                {
                    _value = clamped;
                    onValueChanged.Invoke(clamped);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene loads at the end of this frame, and the operation is done then.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            AsyncOperation operation = new AsyncOperation();
            Engine.RequestLoad(sceneName, operation);
            return operation;
        }
    }
}

namespace UnityEngine.Audio
{
    /// <summary>Unused by the scripts; it lets their "using UnityEngine.Audio;" compile.</summary>
    public class AudioMixer : Object { }
}

namespace UnityEngine.PostProcessing
{
    public class PostProcessingProfile : Object
    {
        public DepthOfFieldModel depthOfField = new DepthOfFieldModel();
    }

    public class DepthOfFieldModel
    {
        public bool enabled;
    }
}
