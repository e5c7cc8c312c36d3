/*
 * Plain public fields for an access token, its expiry, the user and salesclerk identity, and app
 * settings, all strings except is_salesclerk.
 */
namespace Selvania.Model
{
    public class Check
    {
        public string expires_in;
        public string access_token;
        public string user_id;
        public bool is_salesclerk;
        public string salesclerk_id;
        public string sv_app_config;
        public string sp_salesclerk_privilege;
        public string sv_employee_name;
    }
}
