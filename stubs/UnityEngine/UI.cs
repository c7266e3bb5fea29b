// Stand-in for Unity's rendering and UI components as the game uses them: they hold their values (what the screen
// would show) and draw nothing. Canvas and Font hold their settings. UnityEngine.UI: Text, Image, Slider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object
    {
    }

    public class Font : Object
    {
    }

    public enum RenderMode { WorldSpace = 2 }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
    }

    public class ParticleSystem : Component
    {
        public int maxParticles = 1000;

        public void Play()
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                // This stub does not check whether the camera is enabled; Unity's Camera.main
                // skips disabled cameras.
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null)
                        return c;
                }
                return null;
            }
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        float sliderValue;
        float max = 1f;

        public float maxValue
        {
            get => max;
            set
            {
                max = value;
                sliderValue = Mathf.Clamp(sliderValue, 0f, max);
            }
        }

        /// <summary>Kept between 0 and maxValue, as Unity keeps it.</summary>
        public float value
        {
            get => sliderValue;
            set => sliderValue = Mathf.Clamp(value, 0f, max);
        }
    }
}
