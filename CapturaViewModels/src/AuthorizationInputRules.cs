namespace Captura.ViewModels
{
    /// <summary>Format rules for the account name and password.</summary>
    public static class AuthorizationInputRules
    {
        /// <summary>
        /// 4-32 characters of letters, digits and . _ -, the first and last a letter or digit;
        /// an all-digit name is allowed.
        /// </summary>
        public static bool IsValidUsername(string Username)
        {
            if (Username == null || Username.Length < 4 || Username.Length > 32) return false;
            if (!IsLetterOrDigit(Username[0]) || !IsLetterOrDigit(Username[Username.Length - 1])) return false;

            foreach (char c in Username)
            {
                if (!IsLetterOrDigit(c) && c != '.' && c != '_' && c != '-') return false;
            }

            return true;
        }

        /// <summary>10-128 characters of any kind; case and spaces count.</summary>
        public static bool IsValidPassword(string Password)
        {
            return Password != null && Password.Length >= 10 && Password.Length <= 128;
        }

        static bool IsLetterOrDigit(char C)
        {
            return (C >= 'a' && C <= 'z') || (C >= 'A' && C <= 'Z') || (C >= '0' && C <= '9');
        }
    }
}
