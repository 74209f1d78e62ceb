/*
 * Tests the folder commands for one user: saving, renaming by reusing a number, reading by number
 * or LIKE pattern, listing as objects or a DataSet, taking the highest number, and deleting.
 */
using Captura.Core.Dominio;
using Captura.Core.Services;
using Xunit;

namespace Captura.Core.Tests
{
    public class PastasTests : Cenario
    {
        [Fact]
        public void SalvaObtemListaEExcluiPastas()
        {
            // A new user already has folders 1 and 2, which show up in the lists below.
            Rodar(new IncluirNovoUsuario(NovoUsuario("ana")));
            Rodar(new SalvarPasta(new Pastas("ana", 3, "Laudos 2024")));
            // Saving number 3 again renames it instead of adding a fourth folder.
            Rodar(new SalvarPasta(new Pastas("ana", 3, "Laudos antigos")));
            Assert.Equal("Laudos antigos", Rodar(new ObterPasta("ana", 3)).pasta.Nomepasta);
            Assert.Equal(3, Rodar(new ObterPasta("ana", "Laudos%")).pasta.Pasta);
            // Folders are listed in order of name, not number.
            Assert.Equal("2 Documentos Excluídos|1 Documentos Recebidos|3 Laudos antigos",
                UsuariosTests.Juntar(Rodar(new ObterListaDePastas("ana")).ListaObtida));
            Assert.Equal(3, Rodar(new ObterListaDePastas("ana", true)).DataSetObtido.Tables[0].Rows.Count);
            Assert.Equal("1 Documentos Recebidos",
                UsuariosTests.Juntar(Rodar(new ObterListaDePastas("ana", false, "Documentos Rec%")).ListaObtida));
            Assert.Single(Rodar(new ObterListaDePastas("ana", true, "Laudos%")).DataSetObtido.Tables[0].Rows);
            Assert.Equal(3, Rodar(new ObterMaiorPasta("ana")).pasta.Pasta);

            Rodar(new ExcluirPasta("ana", 3));
            Assert.Equal(2, Rodar(new ObterMaiorPasta("ana")).pasta.Pasta);
            // Deleting folder 0 removes every remaining folder, including 1 and 2.
            Rodar(new ExcluirPasta("ana", 0));
            Assert.Empty(Rodar(new ObterListaDePastas("ana")).ListaObtida);
        }
    }
}
