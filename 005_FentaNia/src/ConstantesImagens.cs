/*
 * Image resource file names and the relative address used to fetch product photos. The file names
 * are plain names with a .png extension. The photo address is a route without host or scheme.
 */
namespace FentaNia
{
    public class ConstantesImagens
    {
        /// <summary>
        /// Ends in "id=", so the product identifier is appended straight after it; the server's
        /// base address must be put in front.
        /// </summary>
        public const string CAMINHO_FOTO = "api/VitrineProd/GetProdImg?id=";

        /// <summary>
        /// Icon file names; the _BIG and _B variants name separate files, not scaled versions of
        /// the same file.
        /// </summary>
        public const string IMG_ADD = "add.png";
        public const string IMG_EDIT = "edit.png";
        public const string IMG_CONFIG = "config.png";
        public const string IMG_REMOVE = "del.png";
        public const string IMG_OPEN = "open.png";
        public const string IMG_SAVE = "save.png";
        public const string IMG_FILTER = "filter.png";
        public const string IMG_SEARCH = "search.png";
        public const string IMG_SHOPPING = "shoppingcart.png";
        public const string IMG_USER = "user.png";
        public const string IMG_PASSWORD = "password.png";
        public const string IMG_ORDER = "order.png";
        public const string IMG_ADDRESS = "address.png";
        public const string IMG_EXIT = "exit.png";
        public const string IMG_TIPO_GRID = "tipogrid.png";
        public const string IMG_TIPO_LIST = "tipolist.png";
        /// <summary>
        /// Placeholder picture name, for use when a product has no photo.
        /// </summary>
        public const string IMG_SEM_IMG = "semimg1.png";
        public const string IMG_FAVORITE = "favorite.png";
        public const string IMG_FAVORITE_B = "favorite3b.png";
        public const string IMG_FAVORITE_HOME = "favoritehome1.png";
        public const string IMG_FAVORITE_BIG = "favoriteg.png";
        public const string IMG_SHOPPING_BIG = "shoppingcartg.png";
        public const string IMG_SINC = "sinc.png";
        public const string IMG_CHECK = "checado.png";
        public const string IMG_USER_BIG = "user1.png";
        public const string IMG_CLEAR = "clear.png";
        public const string IMG_ORDER_BY = "orderby.png";
        public const string IMG_FOLDER = "folder.png";
        public const string IMG_INFO = "info.png";
        public const string IMG_PRINTER = "printer.png";
        public const string IMG_RENAME = "rename.png";
        public const string IMG_CALC = "calc.png";
        public const string IMG_CALENDAR = "calendar.png";
        
    }
}
