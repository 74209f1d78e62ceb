/*
 * Checks the static helpers of Conversor and StringSuporte. It covers number, date and boolean
 * parsing with their empty and null fallbacks, day boundaries, quoting text for literals, and
 * taking a file name from a path.
 */
using System;
using Xunit;

namespace Captura.Core.Tests
{
    public class SuporteTests : Cenario
    {
        [Fact]
        public void ConverteDatasENumerosEMontaTextos()
        {
            Assert.Equal(42, Conversor.ConverterParaInteiro("42"));
            Assert.Equal(0, Conversor.ConverterParaInteiro(""));
            // The comma is read as the decimal separator, so "12,5" gives 12.5 and not 125.
            Assert.Equal(12.5m, Conversor.ConverterParaDecimal("12,5"));
            Assert.Equal(new DateTime(2024, 5, 6), Conversor.ConverterParaData("06/05/2024"));
            DateTime dia = new DateTime(2024, 5, 6, 10, 11, 12);
            // The end of day keeps the date and sets the clock to its last millisecond,
            // 23:59:59.999, while the start of day drops the time completely.
            Assert.Equal(new DateTime(2024, 5, 6, 23, 59, 59, 999), Conversor.GetEndOfDay(dia));
            Assert.Equal(new DateTime(2024, 5, 6), Conversor.GetStartOfDay(dia));
            // Plic trims the outer spaces, doubles the inner apostrophe and wraps the result in
            // single quotes.
            Assert.Equal("'d''água'", StringSuporte.Plic(" d'água "));
            Assert.Equal("b.txt", StringSuporte.ExtraiNomeArquivo(@"C:\a\b.txt"));
            Assert.True(new Elevated_Rights().Level);
        }

        /// <summary>
        /// In these cases only "TRUE" in upper case and "1" give true. "false", "0", a word such as
        /// "sim" and null all give false instead of throwing.
        /// </summary>
        [Theory]
        [InlineData("TRUE", true)]
        [InlineData("false", false)]
        [InlineData("1", true)]
        [InlineData("0", false)]
        [InlineData("sim", false)]
        [InlineData(null, false)]
        public void ConverteBooleano(string valor, bool esperado)
        {
            Assert.Equal(esperado, Conversor.ConverterParaBoolean(valor));
        }

        [Fact]
        public void DataVaziaEAgoraENomeSemPastaFicaInteiro()
        {
            // A null date converts to the current time, so the result must fall within the last
            // minute.
            Assert.InRange(Conversor.ConverterParaData(null), DateTime.Now.AddMinutes(-1), DateTime.Now);
            Assert.Equal("b.txt", StringSuporte.ExtraiNomeArquivo("b.txt"));
        }
    }
}
