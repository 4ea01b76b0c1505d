/*
 * Handles the home page, sign-up, login and feedback. SignUp stores a new user with hashed PIN
 * fields, and Login verifies a posted PIN against that hash, stores the user name in
 * Session["username"] and redirects by role and type, while the CompanyClient area checks that
 * session value before each action. Session["span"] carries a status message back to AutoCare.
 */
using NordaVex.Models;
using System;
using System.Linq;
using System.Web;
using System.Web.Helpers;
using System.Web.Mvc;

namespace NordaVex.Controllers
{
    public class HomeController : Controller
    {
        Database1Entities db = new Database1Entities();
        // GET: Home
        public ActionResult AutoCare()
        {
            return View();
        }

        public ActionResult SignUp(User us)
        {
            // Every sign-up gets role PrivateClient, so no Admin is created here; the posted type
            // alone decides between the Client and Company areas at login.
            us.role = "PrivateClient";
            us.PIN = Crypto.HashPassword(us.PIN ?? "");
            us.re_enter = Crypto.HashPassword(us.re_enter ?? "");
            db.Users.Add(us);
            db.SaveChanges();
            Session["span"] = "Signing up! Try to log in";
            return RedirectToAction("AutoCare");
        }



        public ActionResult Login(User usr)
        {
           // Rows are loaded by name first and the hash check runs in memory, because
           // VerifyHashedPassword cannot run in SQL; when several rows share a name, the first
           // whose hash matches is used.
           var singleuser= db.Users.Where(x => x.userName.Equals(usr.userName)).ToList().FirstOrDefault(x => Crypto.VerifyHashedPassword(x.PIN, usr.PIN ?? ""));

            if (singleuser != null)
            {
                
                // Admin is checked before type; a PrivateClient whose type is neither Client nor
                // Company falls through to the failure message.
                if (singleuser.role.Equals("Admin"))
                {
                    Session["username"] = usr.userName;
                    Session["span"] = "";
                    return RedirectToAction("NewOrderPvt", "Admin");
                }

              
                if (singleuser.role.Equals("PrivateClient"))
                {
                    if (singleuser.type.Equals("Client"))
                    {
                        Session["username"] = usr.userName;
                        Session["span"] = "";
                        return RedirectToAction("NewOrderPvt", "PrivateClient");
                    }

                    if (singleuser.type.Equals("Company"))
                    {
                        Session["username"] = usr.userName;
                        Session["span"] = "";
                        return RedirectToAction("NewOrdercmpy", "CompanyClient");
                    }
                }
            }
            Session["span"] = "Wrong! Username or password is incorrect";
            return RedirectToAction("AutoCare");
        }


        public ActionResult Addfeedback(feebdback fb)
        {
            db.feebdbacks.Add(fb);
            db.SaveChanges();
            return RedirectToAction("AutoCare");
        }
    }
}
