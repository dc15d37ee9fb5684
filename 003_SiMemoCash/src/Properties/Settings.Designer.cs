namespace SiMemoCash.Properties
{
    /// <summary>
    /// The user's settings, kept from Settings.settings: server address, folder of Dados.db3, PDV
    /// and the memo options.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:5080/")]
        public string enderecoServidor
        {
            get { return ((string)(this["enderecoServidor"])); }
            set { this["enderecoServidor"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string bancoDados
        {
            get { return ((string)(this["bancoDados"])); }
            set { this["bancoDados"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1")]
        public string pdv
        {
            get { return ((string)(this["pdv"])); }
            set { this["pdv"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool atendenteObrigatorio
        {
            get { return ((bool)(this["atendenteObrigatorio"])); }
            set { this["atendenteObrigatorio"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool naoPermitirImprimirListagem
        {
            get { return ((bool)(this["naoPermitirImprimirListagem"])); }
            set { this["naoPermitirImprimirListagem"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool naoPermitirJuntar
        {
            get { return ((bool)(this["naoPermitirJuntar"])); }
            set { this["naoPermitirJuntar"] = value; }
        }
    }
}
