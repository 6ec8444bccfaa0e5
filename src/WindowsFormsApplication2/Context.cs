/*
 * Holds integer service ids and string path keys as constants. Framework derives from this class,
 * so the constants can also be reached through Framework. Each path key's value is the same as its
 * own name.
 */
namespace WindowsFormsApplication2
{
    public class Context
    {
        /// <summary>
        /// These ids are what Framework.GetSystemService passes to the service manager to pick a
        /// service.
        /// </summary>
        public const int SERVICE_LOG = 0;
        public const int SERVICE_LOGIC = 1;
        public const int SERVICE_MOTION = 2;
        public const int SERVICE_MESSAGE_SHOW = 3;
        public const int SERVICE_STATISTICAL = 4;
        public const int SERVICE_TEST_SYSTEM = 5;
        public const int SERVICE_LIGHT = 6;

        /*App目录**/
        public const string PATH_APP = @"PATH_APP";

        /*配置目录**/
        public const string PATH_CONFIG = @"PATH_CONFIG";

        /*日志目录**/
        public const string PATH_LOG = @"PATH_LOG";

        /*数据目录**/
        public const string PATH_DATA = @"PATH_DATA";

        public const string PATH_APP_INI = @"PATH_APP_INI";


    }
}
