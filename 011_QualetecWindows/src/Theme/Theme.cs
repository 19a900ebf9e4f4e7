/*
 * Base for themes: each subclass sets Color and applies itself to a QualetecForm in ApplyTheme.
 * The class also exposes desktop window manager interop, which subclasses such as Lavender call to
 * read and write colorization values while composition is enabled.
 */
using Qualetec.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Qualetec.Windows.Theme
{
    public abstract class Theme
    {
        /// <summary>
        /// Pack = 1 with seven uint fields gives a 28-byte block that is passed by reference to
        /// dwmapi.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DWM_COLORIZATION_PARAMS
        {
            public uint Color1;
            public uint Color2;
            public uint Intensity;
            public uint Unknown1;
            public uint Unknown2;
            public uint Unknown3;
            public uint Opaque;
        }


        [DllImport("dwmapi.dll", EntryPoint = "#127")]
        public static extern void DwmGetColorizationParameters(out DWM_COLORIZATION_PARAMS parameters);

        /// <summary>
        /// PreserveSig = false turns a failing HRESULT into a thrown exception instead of a return
        /// value.
        /// </summary>
        [DllImport("dwmapi.dll", EntryPoint = "#131", PreserveSig = false)]
        private static extern void DwmSetColorizationParametersNative(ref DWM_COLORIZATION_PARAMS parameters, uint uUnknown);

        /// <summary>
        /// Takes a long and narrows it to uint; in the default unchecked context, values outside
        /// the uint range wrap.
        /// </summary>
        public static void DwmSetColorizationParameters(ref DWM_COLORIZATION_PARAMS parameters, long uUnknown)
        {
            DwmSetColorizationParametersNative(ref parameters, (uint)uUnknown);
        }

        [DllImport("dwmapi.dll", EntryPoint = "DwmIsCompositionEnabled", PreserveSig = false)]
        public static extern bool DwmIsCompositionEnabled();


        public Color Color { get; set; }

        protected Theme()
        {

        }

        public abstract void ApplyTheme(QualetecForm form);
    }
}
