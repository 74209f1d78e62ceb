/*
 * Runs the user commands end to end through Rodar, whose return value exposes each command's
 * result fields such as ListaObtida, Usuario and doc. The main test creates two users, edits one
 * and queries the lists. It then deletes that user and checks that no folder, document or client
 * link is found for the deleted login, while the other user's data stays. The other tests cover
 * required-login validation and the password, key and city-name rules on Usuario.
 */
using System;
using System.Collections;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Captura.Core.Util;
using Xunit;

namespace Captura.Core.Tests
{
    public class UsuariosTests : Cenario
    {
        [Fact]
        public void IncluiAlteraListaEExcluiUsuario()
        {
            Rodar(new IncluirNovoUsuario(NovoUsuario("ana")));
            Rodar(new IncluirNovoUsuario(NovoUsuario("bruno")));
            IList pastas = Rodar(new ObterListaDePastas("ana")).ListaObtida;
            // A new user gets two folders. Juntar lists each as its number and name, with folder 2
            // listed before folder 1.
            Assert.Equal("2 Documentos Excluídos|1 Documentos Recebidos", Juntar(pastas));

            Usuario alterado = NovoUsuario("ana");
            alterado.Nome = "Ana d'Ávila";
            Rodar(new SalvarUsuario(alterado));
            DateTime conexao = new DateTime(2024, 5, 6, 7, 8, 9);
            Rodar(new AtualizaDataConexao("ana", conexao));
            Usuario ana = Rodar(new ObterUsuario("ana")).Usuario;
            Assert.Equal("Ana d'Ávila", ana.Nome);
            Assert.Equal(conexao, ana.Data_Ultima_Conexao);
            Assert.Equal("Usuário bruno", Rodar(new ObterUsuario("bruno")).Usuario.Nome);

            // The partial filter matches only one of the two logins.
            Assert.Single(Rodar(new ObterListaDeUsuarios("an")).ListaObtida);
            // An empty filter with the second argument set to true returns both users as a DataSet
            // instead of a list.
            Assert.Equal(2, Rodar(new ObterListaDeUsuarios("", true)).DataSetObtido.Tables[0].Rows.Count);

            // Saving a document for this user means the delete below has a dependent record to
            // deal with.
            Rodar(new SalvarDocumento(NovoDoc("ana", "D1", "Hemograma", 1, "N"), "SL"));
            Rodar(new ExcluirUsuario("ana"));
            Assert.Null(Rodar(new ObterUsuario("ana")).Usuario);
            Assert.Empty(Rodar(new ObterListaDePastas("ana")).ListaObtida);
            Assert.Null(Rodar(new ObterDocumento("ana", "CLI1", "D1")).doc);
            Assert.Null(Rodar(new ObterUsuCli("ana", "CLI1")).UsuCli);
            // The other user's two folders survive the deletion.
            Assert.Equal(2, Rodar(new ObterListaDePastas("bruno")).ListaObtida.Count);
        }

        [Fact]
        public void SalvarExigeLogin()
        {
            // A login made only of spaces counts as missing, and so does an empty login on a
            // folder.
            Assert.Throws<CampoObrigatorioException>(() => Rodar(new SalvarUsuario(NovoUsuario(" "))));
            Assert.Throws<CampoObrigatorioException>(() => Rodar(new SalvarPasta(new Pastas("", 3, "Outra"))));
            Assert.Empty(Rodar(new ObterListaDeUsuarios("")).ListaObtida);
            Assert.Empty(Rodar(new ObterListaDePastas("")).ListaObtida);
        }

        [Theory]
        [InlineData("", "Digite a senha")]
        [InlineData("abc123456", "A senha deve ter 8 caracteres no máximo.")]
        [InlineData("abc12", "A senha deve ter 6 caracteres no mínimo.")]
        [InlineData("abc-123", "A senha deve possuir apenas letras e números.")]
        [InlineData("Abc123", null)]
        public void CriticaSenha(string senha, string mensagem)
        {
            string erro = null;
            // CriticaSenha returns true when the password is accepted, and otherwise fills erro
            // through ref. The message is checked by its start only. The cases set a range of 6 to
            // 8 letters and digits: 5 characters fail the minimum and 9 fail the maximum.
            Assert.Equal(mensagem == null, new Usuario().CriticaSenha(senha, ref erro));
            if (mensagem != null)
                Assert.StartsWith(mensagem, erro);
        }

        [Theory]
        [InlineData("joao.silva_1-x", true, false)]
        [InlineData("Pau D'Arco", false, true)]
        public void ValidaChaveENomeDaCidade(string texto, bool chave, bool cidade)
        {
            // The same text is checked against both rules. Dots, underscores and hyphens pass as a
            // key but not as a city name, while a space and an apostrophe pass as a city name but
            // not as a key.
            Assert.Equal(chave, new Usuario().ValidaChave(texto));
            Assert.Equal(cidade, new Usuario().ValidaNomeCidade(texto));
        }

        /// <summary>
        /// Joins each folder as its number, a space and its name, with a bar between folders and
        /// none at either end.
        /// </summary>
        internal static string Juntar(IList pastas)
        {
            string texto = "";
            foreach (Pastas pasta in pastas)
                texto += (texto.Length > 0 ? "|" : "") + pasta.Pasta + " " + pasta.Nomepasta;
            return texto;
        }
    }
}
