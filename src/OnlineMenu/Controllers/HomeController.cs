/*
 * Handles the public site: menu and search pages, placing orders, customer sign-up with name
 * checks, login and image views. Login stores the user name in Session["user"], which
 * AdminController compares with "admin" to open the admin pages. SubmitOrder needs two calls in
 * order on the same IAdminAndOrder: submitOrder first, then addOrderItem, which attaches lines to
 * the order just added.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Mvc;
using OnlineMenu.Models;

namespace OnlineMenu.Controllers
{
    public class HomeController : Controller
    {
        IAdminAndOrder Iobj;
        /// <summary>
        /// Static, so the last viewed item id is shared by every request and user. ImageView falls
        /// back to it when no item is bound.
        /// </summary>
        public static int id;
        public HomeController(IAdminAndOrder obj)
        {
            Iobj = obj;
        }

        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            return View();
        }

        public ActionResult Order()
        {           
             return View(Iobj.itemsList());     
        }
        
        public ActionResult SubmitOrder(FormCollection form)
        { 
            
            var obj = new Order();
            // Form values are read by position, not by name: 0 name, 1 number, 2 email, 3 address,
            // 4 quantities, 5 comment. The form's field order must match.
            obj.name = form[0];           
            obj.number = form[1];           
            obj.email = form[2];           
            obj.address = form[3];           
            obj.comment = form[5];           
            obj.status = 0;
            Iobj.submitOrder(obj);
            // Field 4 holds one quantity per menu item, comma-separated, in the order itemsList
            // returns them. For example, "2,0,1" orders two of the first item and one of the
            // third.
            string[] list = form[4].Split(',');
            Iobj.addOrderItem(list);
           
            return View();
        }
      
        public ActionResult ContactUs()
        {
            return View();
        }
               
       
        public ActionResult Menu()
        {
            return View(Iobj.itemsList());
        }

        
        public ActionResult SearchItem()
        {
            // searchItem returns null when nothing matches, so the view may get a null model.
            string search_item=Request["searchItem"];
            List<Item> list_items=Iobj.searchItem(search_item);
            
            return View(list_items); 

        }

       
     
        
        public ActionResult Gallery1()
        {
            return View();
        }

        public ActionResult Login()
        {
            return View();            
        }

        public ActionResult LoginOK(user adm)
        {
            // login returns the count of users whose name and password match, and any positive
            // count is taken as success.
            int status = Iobj.login(adm);
            if (status>0)
            {
               Session["user"] = adm.name;
               // Only the name "admin" goes to the admin area, which grants access by the same
               // name check.
               if (adm.name == "admin")
               {
                   return RedirectToAction("../Admin");
               }
               else
               {
                   return RedirectToAction("../Home");
               }
            }
            else
            {
                Session["user"] = null;
                return RedirectToAction("../Home/Login");
            }
        }

        public ActionResult SignUp()
        {
            return View();            
        }

        public ActionResult CustomerSignUp(user cus)
        {
            if (ModelState.IsValid)
            {
                // 1 means the account was created, and 0 means the name is taken.
                int status = Iobj.CustomerSignUp(cus);
                if (status == 1)
                {
                    Session["signUpOk"] = "ok";
                    return RedirectToAction("../Home/");
                }
                else
                {
                    Session["signUpOk"] = "error";
                    return RedirectToAction("../Home/SignUp");
                }
            }
            else
            {
                return View("SignUp");
            }                        
        }

        

        public JsonResult CheckUserName()
        {
            bool status;
            int name_check=0;
            string name = Request["UserName"];
            if (name.Length > 0)
            {
                name_check = Iobj.CustomerNameFree(name);
            }

            // CustomerNameFree returns 1 for a free name. This action therefore answers false for
            // a free name and true for a taken or empty one.
            if (name_check == 1)
            {
                status = false;
            }
            else
            {
                status = true;
            }
            return Json(status, JsonRequestBehavior.AllowGet);
        }

        public JsonResult ValidateUserName()
        {
            bool status;
            int name_check = 0;
            string name = Request["UserName"];
            name_check = Iobj.CustomerNameFree(name);

            // Returns false only for a non-empty taken name. Free names give true, and so do empty
            // ones, since both remaining branches yield true.
            if (name_check==0 && name.Length>0)
            {
                status = false; 
            }
            else if(name.Length < 1)
            {
                status = true;
            }
            else
            {
                status = true;
            }
                
                
            return Json(status, JsonRequestBehavior.AllowGet);
        }

       
        public ActionResult ImageView(Item it)
        {
            if (it != null)
            {                
                id = it.Id;
            }            
           // imgViewer returns null when no item has the id. Otherwise the first match is stored
           // in Session["item"] for the view.
           List<Item> img = Iobj.imgViewer(id);             
                      
	       if (img != null)
           {
               Session["item"] = img[0];
           }
 
            
            return View();
        }

        public ActionResult SignOut()
        {            
            Session["user"] = "Anonymos";
            return RedirectToAction("../Home/Login");
        }
	public ActionResult fancyBox()
        {
            return View();
        }
    }
}
