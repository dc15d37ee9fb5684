/*
 * Validates client records by checking fields in order and appending one line ending in "\n" per
 * problem. An empty result means no problem was found. A null argument throws when its first field
 * is read.
 */
using SiClientServ.Helpers;
using SiClientServ.MyModels.CadCli;

namespace SiClientServ.Validations.CadCli
{
    public class UtilCadCli
    {
        public static string ValidarCadCliEnd(CadCliEnd endereco)
        {
            // When cep is missing, only the cep message is reported. The other address fields are
            // checked only once a cep exists.
            string msg = "";
            if (string.IsNullOrEmpty(endereco.cep))
            {
                msg += "Informe um cep\n";
            }
            else
            {
                if (string.IsNullOrEmpty(endereco.logradouro))
                {
                    msg += "Informe o endereço\n";
                }

                if (string.IsNullOrEmpty(endereco.numero))
                {
                    msg += "Informe o número\n";
                }

                if (string.IsNullOrEmpty(endereco.bairro))
                {
                    msg += "Informe o bairro\n";
                }

                if (string.IsNullOrEmpty(endereco.cidade))
                {
                    msg += "Informe a cidade\n";
                }

                if (string.IsNullOrEmpty(endereco.uf))
                {
                    msg += "Informe o estado\n";
                }
            }


            return msg;
        }
        public static string ValidarCadCliGeral(CadCliGeral ficha)
        {
            // Document, name and e-mail problems all accumulate, so several lines can come back at
            // once.
            string msg = "";
            if (ficha.docPessoa <= 0)
            {
                msg += "Informe um cpf/cnpj\n";
            }
            else
            {
                // The document number is checked as a CNPJ or a CPF depending on pessoaJuridica.
                // It is passed as the decimal text of the long value.
                if (ficha.pessoaJuridica)
                {
                    if (!UtilCliServ.ValidaCNPJ(ficha.docPessoa.ToString()))
                    {
                        msg += "CNPJ inválido\n";
                    }
                }
                else
                {
                    if (!UtilCliServ.ValidaCPF(ficha.docPessoa.ToString()))
                    {
                        msg += "CPF inválido\n";
                    }
                }
            }

            if (string.IsNullOrEmpty(ficha.nome))
            {
                msg += "Informe o nome\n";
            }
            if (string.IsNullOrEmpty(ficha.email))
            {
                msg += "Informe o e-mail\n";
            }
            else
            {
                if (!UtilCliServ.ValidarEmail(ficha.email))
                {
                    msg += "E-Mail inválido\n";
                }
            }

            // Password checks apply only when idPessoa is 0. For example, a new record with senha
            // "a" and confSenha "b" gets the mismatch message, while an existing record skips both
            // checks.
            if (ficha.idPessoa == 0)
            {
                if (string.IsNullOrEmpty(ficha.senha) || string.IsNullOrEmpty(ficha.confSenha))
                {
                    msg += "Informe senha/confirnma senha\n";
                }
                else
                {
                    if (ficha.senha != ficha.confSenha)
                    {
                        msg += "Informe senha e confirnma senha iguais\n";
                    }
                }
            }
            return msg;
        }
    }
}
