/*
 * Performs all data access for the menu site through one Entity Framework context held for the
 * instance's lifetime. An order's status is 0 on submission, 1 after orderApproves and 2 after
 * orderCancel, and the two order lists filter on 0 and 1. Passwords are stored as salted PBKDF2
 * strings made by Hash, and login rehashes with the stored salt to compare. saveNewItem and
 * addOrderItem read the context's Local cache, so they depend on adds made earlier through this
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using Microsoft.EntityFrameworkCore;

namespace OnlineMenu.Models
{
    public class AdminAndOrder : IAdminAndOrder
    {
        /// <summary>
        /// Shared by every method, so entities added or loaded in one call stay tracked for later
        /// calls on this instance.
        /// </summary>
        private OrderEntites ent = new OrderEntites();
        public void submitOrder(Order obj)
        {
            obj.status = 0;
            ent.Orders.Add(obj);
            ent.SaveChanges();
        }

         public int login(user adm)
        {
            // The name filter runs in the database. After ToList, the password check runs in
            // memory, rehashing the given password with each stored value's salt.
            var adminList = ent.users.Where(x => x.name == adm.name).ToList().Where(x => adm.password != null && x.password == Hash(adm.password, x.password));
            return adminList.Count();
        }


         public List<Item> itemsList()
         {
             
             return ent.Items.ToList();
             
         }

         public List<Order> orderList()
         {
             List<Order> list = new List<Order>();
             // Include and ThenInclude load each order's lines and their items, so the view can
             // show item details.
             var ordersItems = ent.Orders.Include(x => x.OrderItems).ThenInclude(x => x.Item).Where(x=>x.status==0);
             foreach (var item in ordersItems)
             {
                 list.Add(item);
             }
             // Returns null rather than an empty list when no order is pending.
             if (list.Count() == 0)
             {
                 return null;
             }
             else
             {
                 return list;
             }             
         }

         public int saveNewItem(Item obj)
         {
             ent.Items.Add(obj);
             ent.SaveChanges();
             var items = ent.Items.Local.ToList(); // the item added through this context
             // SaveChanges has filled in the new key, and the last entry in Local is the item just
             // added. The returned Id names the uploaded images.
             return items.Last().Id;
         }

         public void orderApproves(int id)
         {
             // First throws InvalidOperationException when no order has this id.
             var o = ent.Orders.First(x => x.Id == id);
             o.status = 1;
             // Marking the entry Modified makes SaveChanges update the whole row.
             ent.Entry(o).State = EntityState.Modified;
             ent.SaveChanges();
         }
         public void orderCancel(int id)
         {
             var o = ent.Orders.First(x => x.Id == id);
             o.status = 2;
             ent.Entry(o).State = EntityState.Modified;
             ent.SaveChanges();             
         }

         public List<Order> approvedOrderList()
         {
             List<Order> list = new List<Order>();
             var ordersItems = ent.Orders.Include(x => x.OrderItems).ThenInclude(x => x.Item).Where(x => x.status == 1);
             foreach (var item in ordersItems)
             {
                 list.Add(item);
             }
             // Unlike orderList, returns an empty list when there are no matches.
             return list;
         }

         public int CustomerSignUp(user obj)
         {
             var uObj = ent.users.Where(x=>x.name==obj.name);
             if (uObj.Count() == 0)
             {
                 // A null stored value makes Hash create a fresh salt. The plain password on obj
                 // is replaced before saving.
                 obj.password = Hash(obj.password, null);
                 ent.users.Add(obj);
                 ent.SaveChanges();
                 return 1;
             }
             else
             {
                 return 0;
             }            
         }


         public int CustomerNameFree(string name)
         {
             // Returns 1 when no user has the name, and 0 otherwise.
             var uObj = ent.users.Where(x => x.name == name);
             if (uObj.Count() == 0)
             {
                 return 1;
             }
             else
             {
                 return 0;
             }
         }

         public List<Item> imgViewer(int imgId)
         {
             List<Item> list = new List<Item>();
             var items = ent.Items.Where(x => x.Id == imgId);
             foreach (var item in items)
             {
                 list.Add(item);
             }
             if (list.Count() == 0)
             {
                 // Null when no item has the id.
                 return null;
             }
             else
             {
                 return list;
             }
         }
         #region
         public void addOrderItem(string[] list)
         {
             var orders = ent.Orders.Local.ToList(); // the order submitted through this context
             // Takes the last order tracked by this context, which is the one submitOrder just
             // added. submitOrder must therefore run first on the same instance.
             int orderId = orders.Last().Id;

             // Quantities match items by position in this list. With items [A, B, C] and "2,0,1",
             // the result is A with quantity 2 and C with quantity 1, and the 0 for B is skipped.
             var items = ent.Items.ToList();
             int i = 0;
             foreach (var item in list)
             {
                 // int.Parse throws FormatException on entries that are not numbers, such as empty
                 // strings.
                 if (int.Parse(item) != 0)
                 {
                     OrderItem oitem = new OrderItem();
                     
                     oitem.OrderId = orderId;
                     oitem.ItemId = items[i].Id;
                     oitem.Quantity = int.Parse(item);
                     ent.OrderItems.Add(oitem);

                 }
                 i++;
             }
             // One SaveChanges stores all the order lines together.
             ent.SaveChanges();
         }
         #endregion
         // A salted PBKDF2 hash, "salt:hash" in base64; the salt is taken from stored, or made new when stored is null.
         static string Hash(string password, string stored)
         {
             // Hashing with a stored value reuses its salt, so the same password reproduces the
             // same string. PBKDF2 runs 10000 iterations and yields 32 bytes.
             byte[] salt = new byte[16];
             if (stored == null)
                 RandomNumberGenerator.Create().GetBytes(salt);
             else
                 salt = Convert.FromBase64String(stored.Split(':')[0]);
             return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(new Rfc2898DeriveBytes(password, salt, 10000).GetBytes(32));
         }

         public List<Item> searchItem(string item_name)
         {
             List<Item> list=new List<Item>();
                             
             // Matches the text as a substring of either the name or the description.
             var items=ent.Items.Where(x=>x.name.Contains(item_name) || x.desc.Contains(item_name));
             foreach (var item in items)
             {
                 list.Add(item);
             }
             // Returns null when nothing matches.
             if(list.Count<1)
	     {
		return null;
	     }
             return list;
         }

    }
}
