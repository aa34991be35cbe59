using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;

namespace MsgReader.My
{

    [global::Microsoft.VisualBasic.HideModuleName, Microsoft.VisualBasic.CompilerServices.StandardModule, DebuggerNonUserCode]
    internal sealed class MySettingsProperty
    {
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Settings")]
        internal static global::MsgReader.My.MySettings Settings
        {
            get
            {
                return global::MsgReader.My.MySettings.Default;
            }
        }
    }

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0"), global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
    internal sealed class MySettings : ApplicationSettingsBase
    {
        private static MySettings defaultInstance;

        public MySettings()
        {
        }

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        static MySettings()
        {
            MySettings.defaultInstance = (MySettings)SettingsBase.Synchronized(new MySettings());
        }
    }
}
