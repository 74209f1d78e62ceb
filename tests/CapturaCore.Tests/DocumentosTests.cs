/*
 * Tests the document commands for user ana, whom the constructor adds after Cenario has created a
 * new base. The tests cover saving and resaving, reading by key, listing as objects or as a
 * DataSet, and locating by part of a title. They also count unread documents, mark a document
 * read, move documents between folders and delete them.
 */
using System.Data;
using Captura.Core.Dominio;
using Captura.Core.Services;
using Xunit;

namespace Captura.Core.Tests
{
    public class DocumentosTests : Cenario
    {
        public DocumentosTests()
        {
            Rodar(new IncluirNovoUsuario(NovoUsuario("ana")));
        }

        [Fact]
        public void SalvaObtemListaMoveMarcaEExcluiDocumento()
        {
            Docs doc = NovoDoc("ana", "D1", "Glicose", 1, "N");
            // Saving the same client, user and document again updates the row: the title becomes
            // Hemograma.
            Rodar(new SalvarDocumento(doc, "SL1"));
            doc.Titulo = "Hemograma";
            doc.Formatacao = null; // laudo sem formatação: o parâmetro nulo grava NULL
            Rodar(new SalvarDocumento(doc, "SL1"));
            // Saving also stores the sislab code on client CLI1 and creates ana's link to it with
            // an empty logo name.
            Assert.Equal("SL1", Rodar(new ObterCliente("CLI1")).Clientes.SisLab);
            Assert.Equal("", Rodar(new ObterUsuCli("ana", "CLI1")).UsuCli.Nome_Logo);

            Docs lido = Rodar(new ObterDocumento("ana", "CLI1", "D1")).doc;
            // Data_inclusao is compared as text through the default DateTime conversion, under
            // pt-BR.
            Assert.Equal("Hemograma|" + doc.Data_inclusao + "|<p>texto</p>|S",
                lido.Titulo + "|" + lido.Data_inclusao + "|" + lido.Conteudo + "|" + lido.MostraCabRodape);
            Assert.Single(Rodar(new ObterListaDeDocumentos("ana", 1, false)).ListaObtida);
            Assert.Equal("RE", Rodar(new ObterListaDeDocumentos("ana", 1, false, true)).ListaObtida[0].Servico);
            // With true the result comes as a DataSet with one row, not as a list.
            Assert.Single(Rodar(new ObterListaDeDocumentos("ana", 1, true)).DataSetObtido.Tables[0].Rows);
            Assert.Equal(doc.Data_inclusao, Rodar(new VerificaDataDocumento("CLI1", "ana", "D1")).DataDocumento);

            Assert.Equal(1, NaoLidos(1));
            // Situation "L" stops the document counting as unread; only "N" counts.
            Rodar(new AtualizaSituacaoDoc(doc, "L"));
            Assert.Equal(0, NaoLidos(1));

            Rodar(new AlterarPastaDocumento("ana", "CLI1", "D1", 2));
            Assert.Empty(Rodar(new ObterListaDeDocumentos("ana", 1, false)).ListaObtida);
            // Sends folder 2's documents back to folder 1, where the partial title "mogra" finds
            // Hemograma.
            Rodar(new EnviarDocumentoParaPasta("ana", 2, 1));
            Assert.Single(Localizar("mogra", 1).Rows);

            Rodar(new ExcluirDocumento("ana", "CLI1", "D1"));
            Assert.Null(Rodar(new ObterDocumento("ana", "CLI1", "D1")).doc);
        }

        [Fact]
        public void LocalizaTituloComAspaEmUmaOuEmTodasAsPastas()
        {
            Rodar(new SalvarDocumento(NovoDoc("ana", "D1", "Laudo d'água", 1, "N"), ""));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D2", "Laudo d'água 2", 2, "N"), ""));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D3", "Laudo de sangue", 1, "N"), ""));
            // Folder 0 searches every folder, and an apostrophe in the search text still matches
            // the two titles.
            Assert.Equal(2, Localizar("d'água", 0).Rows.Count);
            DataTable naPasta2 = Localizar("d'água", 2);
            // The row also carries the folder name, and folder 2 is "Documentos Excluídos".
            Assert.Equal("D2 Documentos Excluídos", naPasta2.Rows[0]["DOCUMENTO"] + " " + naPasta2.Rows[0]["NOME_PASTA"]);
        }

        [Fact]
        public void ContaSoOsNaoLidosDoUsuarioNaPasta()
        {
            Rodar(new IncluirNovoUsuario(NovoUsuario("bia")));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D1", "A", 1, "N"), ""));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D2", "B", 1, "N"), ""));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D3", "C", 1, "L"), ""));
            Rodar(new SalvarDocumento(NovoDoc("ana", "D4", "D", 2, "N"), ""));
            Rodar(new SalvarDocumento(NovoDoc("bia", "D5", "E", 1, "N"), ""));
            // D1 and D2 count. D3 is already read, D4 sits in folder 2 and D5 belongs to bia, so
            // folder 1 gives 2 and folder 2 gives 1.
            Assert.Equal(2, NaoLidos(1));
            Assert.Equal(1, NaoLidos(2));
        }

        private int NaoLidos(int pasta)
        {
            return Rodar(new ObterTotalDocumentosNaoLidos("ana", pasta)).Quantidade;
        }

        private DataTable Localizar(string titulo, int pasta)
        {
            return Rodar(new LocalizarDocumentos("ana", titulo, pasta)).DataSetObtido.Tables[0];
        }
    }
}
