/*
 * Serves the admin pages: pending and approved order lists, adding menu items with image uploads,
 * and approving or cancelling orders. Each action compares Session["user"] with "admin", the value
 * HomeController.LoginOK stores after an admin login, and otherwise sends the caller to
 * Home/Login. All data goes through the injected IAdminAndOrder.
 */
using OnlineMenu.Models;
using System;
using System.Web;
using System.Web.Mvc;

namespace OnlineMenu.Controllers
{
    public class AdminController : Controller
    {
        IAdminAndOrder Iobj;
        public AdminController(IAdminAndOrder obj)
        {
            Iobj = obj;
        }



        public ActionResult Index()
        {
            // A missing session value casts to null and fails the comparison, so visitors who
            // never logged in are redirected.
            if ((string)Session["user"] == "admin")
            {
                // orderList returns null when no orders are pending, so the view can get a null
                // model.
                return View(Iobj.orderList());
            }
            else
            {
                return RedirectToAction("Login", "Home");
            }            
        }

        public ActionResult AddItems()
        {

            if ((string)Session["user"] == "admin")
            {
		return View();            
	   }
           else
           {
               return RedirectToAction("Login", "Home");
           }


        }

        public ActionResult OrderDetails()
        {

            if ((string)Session["user"] == "admin")
            {
		return View(Iobj.approvedOrderList());            
	   }
           else
           {
               return RedirectToAction("Login", "Home");
           }        

        }
        public ActionResult Logout()
        {
           // Any value other than "admin" closes the admin actions again.
           Session["user"] = "Anonymos";
            return RedirectToAction("../Home");
            
        }

        public ActionResult SaveItem(Item obj)
        {
            if ((string)Session["user"] != "admin")
            {
                return RedirectToAction("Login", "Home");
            }
            int id = Iobj.saveNewItem(obj);
            for (int i = 0; i < Request.Files.Count; i++)
            {
                System.Web.HttpPostedFileBase file = Request.Files[i]; //Uploaded file
                string ext = System.IO.Path.GetExtension(file.FileName);
                if (Array.IndexOf(new[] { ".jpg", ".jpeg", ".png", ".gif", ".bmp" }, ext.ToLower()) >= 0)
                    file.SaveAs(Server.MapPath("~/Content/UploadedImg/img_" +id +"_"+ i + ext));

            }

            return RedirectToAction("index");
        }

        /// <summary>
        /// Non-admin callers are not redirected here. The change is skipped, and Index then sends
        /// them to login.
        /// </summary>
        public ActionResult Approved(int id)
        {
            if ((string)Session["user"] == "admin")
                Iobj.orderApproves(id);
            return RedirectToAction("index");
        }
        public ActionResult Cancel(int id)
        {
            if ((string)Session["user"] == "admin")
                Iobj.orderCancel(id);
            return RedirectToAction("index");
        }
    }
}
