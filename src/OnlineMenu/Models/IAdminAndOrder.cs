/*
 * Declares the data operations both controllers depend on. Ninject binds it to AdminAndOrder.
 */
using System.Collections.Generic;

namespace OnlineMenu.Models
{
    public interface IAdminAndOrder
    {
        void submitOrder(Order obj);
        /// <summary>
        /// Returns the number of matching accounts, and callers treat any positive value as a valid
        /// login.
        /// </summary>
        int login(user obj);    
        List<Item> itemsList();
        List<Order> orderList();
        int saveNewItem(Item obj);
        void orderApproves(int id);
        void orderCancel(int id);
        List<Order> approvedOrderList();
        int CustomerSignUp(user obj);
        int CustomerNameFree(string name);
        List<Item> imgViewer(int imgId);
        void addOrderItem(string[] list);
        List<Item> searchItem(string item_name);        
    }
}
