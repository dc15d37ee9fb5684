/*
 * A plain pair linking an int base id to a string image id.
 */
namespace SiClientServ.MyModels.VitrineProd 
{
    public class ImgProdVitrineDado
    {
        public int idBase { get; set; }
        public string idImg { get; set; }
    }

}
