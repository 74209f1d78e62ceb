namespace Captura.Core
{
    using System;
    using System.Security.Principal;

    /// <summary>
    /// Decides once, on construction, whether the current process holds administrator rights. Level
    /// reports the result and can also be overwritten.
    /// </summary>
    public class Elevated_Rights
    {
        // Fields
        private bool _level;

        // Methods
        public Elevated_Rights()
        {
            this.Elevate();
        }

        // Properties
        public bool Level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }
        public void Elevate()
        {

            var windowsIdentity = WindowsIdentity.GetCurrent();
            var windowsPrincipal = new WindowsPrincipal(windowsIdentity);

            // Platforms other than NT, or NT before major version 6, count as already elevated, so
            // Level is true there without a role check.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT || Environment.OSVersion.Version.Major < 6)
            {
                this._level = true;
                return;
                // Sem necessidade de elevar nas versões abaixo de NT 6.
            }

            // Verifica se o usuário é válido e tem o papel de passar nos servicos do windows
            if (windowsIdentity == null)
            {
                this._level = false;
                return;
                // Ususário inválido
            }

            // On NT 6 and later, only membership in the built-in Administrators role sets Level to
            // true.
            if (!windowsPrincipal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                this._level = false;   // O usuario nao eh administrador            
                return;
            }

            this._level = true;   // Usuario autorizado

        }
    }
}
