// The school server's answers for the start of the app: sign-in page, academic years, sign-in, menu, home page, store version.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using ZensaVik.Models;

namespace ZensaVik.Server
{
    public partial class SchoolServer
    {
        List<CurrentAYList> MobileApp_Api_CMR_Get_AY_List(Call call) =>
            As<CurrentAYList>(Rows("AcademicYears").OrderByDescending(r => (long)r["AY_ID"]));

        List<VelveVik_LoginPage> MobileApp_Api_Home_QualLoginPage(Call call)
        {
            var pages = As<VelveVik_LoginPage>(Rows("LoginPage"));
            pages.ForEach(p => p.Login_Logo_Path = call.Base + "Documents/" + p.Login_Logo);
            return pages;
        }

        User_Master MobileApp_Api_Login_GetUserDetails(Call call)
        {
            var user = Rows("Users").FirstOrDefault(u => (string)u["User_Name"] == call["User_Name"] && (string)u["Password"] == call["Password"]);
            if (user == null)
                return new User_Master { Is_Exception = true };
            var signedIn = user.ToObject<User_Master>();
            signedIn.Is_Exception = false;
            signedIn.Role_Name = (string)Role(signedIn.Role_ID)["Role_Name"];
            return signedIn;
        }

        JObject Role(long? roleId) => Rows("Roles").First(r => (long)r["Role_ID"] == roleId);

        List<Module_Master> MobileApp_Api_Modules_GetAccessibleModules(Call call)
        {
            var names = Role(call.Long("Role_ID"))["Modules"].Values<string>().ToList();
            return names.Select(n => Rows("Modules").First(m => (string)m["Module_Name"] == n).ToObject<Module_Master>()).ToList();
        }

        List<Custom_App_Home_Settings> MobileApp_Api_Home_GetHomePageContents(Call call)
        {
            var pages = As<Custom_App_Home_Settings>(Rows("HomePages").Where(r => (long)r["Role_ID"] == call.Long("Role_ID")));
            pages.ForEach(p => p.Header_Image_FullPath = call.Base + "Documents/" + p.Header_Image);
            return pages;
        }

        List<Custom_App_Details> MobileApp_Api_CMR_GetPlayStoreVersion(Call call) =>
            As<Custom_App_Details>(Rows("StoreVersions"));
    }
}
