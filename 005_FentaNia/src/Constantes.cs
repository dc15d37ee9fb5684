/*
 * Fixed Portuguese user-interface text: dialog titles, progress messages shown while work runs,
 * error and confirmation texts, and button labels. Every member is a const string, so its value is
 * compiled into each caller, and changing one means rebuilding whatever uses it.
 */
namespace FentaNia
{
    public class Constantes
    {
        /// <summary>
        /// Dialog titles, in upper case.
        /// </summary>
        public const string TITULO_CONFIRMACAO = "CONFIRMAÇÃO";
        public const string TITULO_AVISO = "AVISO";
        public const string TITULO_ATENCAO = "ATENÇÃO";
        public const string TITULO_DIFICULDADE = "DIFICULDADE";

        /// <summary>
        /// Short progress texts, each ending in an ellipsis.
        /// </summary>
        public const string MSG_PROD_LOAD = "Sincronizando Produtos...";
        public const string MSG_LOAD = "Carregando Dados...";
        public const string MSG_SAVE = "Salvando Dados...";
        public const string MSG_VERIFICANDO = "Verificando...";
        public const string MSG_LOGIN = "Autenticando...";
        public const string MSG_ALTERAR_SENHA = "Alterando senha...";
        public const string MSG_IMPRIMINDO = "Imprimindo...";

        /// <summary>
        /// General failure texts for loading and saving.
        /// </summary>
        public const string MSG_ERRO_LOAD = "Dificuldade ao obter Dados";
        public const string MSG_ERRO_SAVE = "Dificuldade ao salvar Dados";

        /// <summary>
        /// Notices and yes/no questions about products, tables, pre-sales, users and items.
        /// </summary>
        public const string MSG_PROD_NAO_ENCONTRADO = "Produto não localizado";
        public const string MSG_INFORME_MESA = "Informe um nome para mesa";
        public const string MSG_REMOVER_MESA = "Remover mesa agora ?";
        public const string MSG_REMOVER_ITEM_MESA = "Remover item mesa agora ?";
        public const string MSG_SALVAR_PREVENDA = "Desaje salvar pré-venda agora ?";
        public const string MSG_NENHUM_USUARIO_PERMISSAO = "Nenhum usuário habilitado para executar a ação solicitada";
        public const string MSG_SELECIONE_USUARIO = "Selecione um usuário";
        public const string MSG_SALVO_SUCESSO = "Salvo com sucesso";
        public const string MSG_ERRO_NAO_PREVISTO = "Erro não previsto";
        public const string MSG_SELECIONE_ITEM = "Selecione um item";
        public const string MSG_SENHA_ALTERADA = "SENHA ALTERADA COM SUCESSO";

        /// <summary>
        /// Confirmation questions.
        /// </summary>
        public const string QUERY_REMOVER_ITEM = "Remover item selecionado ?";
        public const string QUERY_SAIR_USUARIO = "Sair do Usuário atual agora ?";

        /// <summary>
        /// Failure texts for the cart and for the wish list.
        /// </summary>
        public const string DIFICULDADE_INCLUIR_ITEM_CARRINHO = "Dificuldade ao incluir item no carrinho";
        public const string DIFICULDADE_INCLUIR_ITEM_FAVORITO = "Dificuldade ao incluir item nos desejos";

        public const string RECURSO_INDISP = "RECURSO INDISPONÍVEL";

        /// <summary>
        /// Button labels, meant to be paired with the titles and questions above.
        /// </summary>
        public const string BTN_OK = "OK";
        public const string BTN_SIM = "SIM";
        public const string BTN_NAO = "NÃO";
        
    }
}
