/*
 * Serves the admin back office for private and company clients, their services, vehicle orders and
 * invoices over Entity Framework: list pages, create forms, edit forms, deletes and JSON searches.
 * Every request first passes OnAuthorization, which checks the session user against the Users
 * table. Orders are created with status "open" and then listed by status; the edit posts copy a
 * whole record from the form onto the tracked entity, so the posted status field moves an order
 * between the open, pending and finish lists. Writes follow the sequence post, save, redirect to a
 * list or form page. All actions share the context in db, so entities loaded with Find are tracked
 * and SaveChanges persists the property assignments made on them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using NordaVex.Models;
using System.Net;
using System.Net.Mail;
namespace NordaVex.Controllers
{
    /// <summary>
    /// Every action here uses the db context and runs only after OnAuthorization has let the
    /// request through; a failed lookup or save in an action propagates as a request error.
    /// </summary>
    public class AdminController : Controller
    {
        /// <summary>
        /// One context per controller instance, and MVC builds a new controller for each request,
        /// so every query and SaveChanges in a request goes through the same change tracker. That
        /// is what lets the edit actions load with Find, assign properties and save without
        /// attaching anything.
        /// </summary>
        Database1Entities db = new Database1Entities();
        // only the logged-in user of this area reaches its actions
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Convert.ToString turns a missing session entry into a non-null string, so the Equals
            // call in the query below always has a string to compare.
            string name = Convert.ToString(Session["username"]);
            // The session name must belong to a user whose role is "Admin"; both comparisons run
            // in the database, so their case handling follows its collation, and FirstOrDefault
            // gives null when no row matches.
            if (db.Users.Where(x => x.userName.Equals(name) && x.role.Equals("Admin")).FirstOrDefault() == null)
            {
                // Setting Result stops the requested action from running and sends the browser to
                // Home/AutoCare instead.
                filterContext.Result = RedirectToAction("AutoCare", "Home");
            }
        }
        /// <summary>
        /// Status, timestamp and owner are set on the server and override anything the form posted,
        /// so every new private order starts in the open list. Redirecting after the save means a
        /// browser refresh reloads the list rather than resending the post.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult NewOrderPvt_save(NewOrderPvt nw)
        {
            nw.status = "open";
            // DateTime.Now is the server's local clock, not the client's.
            nw.dateTime = DateTime.Now;
            nw.User= Convert.ToString(Session["username"]);
            db.NewOrderPvts.Add(nw);
            db.SaveChanges();
            return RedirectToAction("NewOrderPvt");
        }
        /// <summary>
        /// Lists every private order whatever its status, unlike the OpenOrderPvt, PendingOrderPvt
        /// and FinishOrderPvt filters further down.
        /// </summary>
        public ActionResult NewOrderPvt()
        {
            return View(db.NewOrderPvts.ToList());
        }
        /// <summary>
        /// First throws InvalidOperationException when no order has this Id, so a stale or mistyped
        /// id fails the request instead of rendering an empty invoice form. The found order is the
        /// model the invoice is built from.
        /// </summary>
        public ActionResult Invoice_private(int Id)
        {
            var record=db.NewOrderPvts.First(x=>x.Id==Id);
            return View(record);
        }
        /// <summary>
        /// Stores a new private invoice with Status forced to "finish"; only the invoice row is
        /// written, and the order it came from keeps its own status. SaveInovicepvt1 below does the
        /// same and differs only by redirecting to the finished private orders instead of the
        /// invoice list.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInovicepvt(InovicePvt Ip)
        {
            Ip.Status = "finish";

            db.InovicePvts.Add(Ip);
            db.SaveChanges();
            return RedirectToAction("MyInvoice");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInovicepvt1(InovicePvt Ip)
        {
            Ip.Status = "finish";
            db.InovicePvts.Add(Ip);
            db.SaveChanges();
            return RedirectToAction("FinishOrderPvt");
        }
        /// <summary>
        /// Company counterpart of Invoice_private: same First lookup, and the same exception when
        /// the Id has no order.
        /// </summary>
        public ActionResult Invoice_company(int Id)
        {
            var record = db.NewOrderCmpies.First(x => x.Id == Id);
            return View(record);
        }
        /// <summary>
        /// Company invoice save with the same forced "finish" status; SaveInvoiceCmpy1 below
        /// differs only by redirecting to FinishOrderCmpy.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInovicecmpy(InvoiceCmpy Ic)
        {
            Ic.Status = "finish";

            db.InvoiceCmpies.Add(Ic);
            db.SaveChanges();
            return RedirectToAction("MyInvoiceCmpy");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInvoiceCmpy1(InvoiceCmpy Ic)
        {
            Ic.Status = "finish";

            db.InvoiceCmpies.Add(Ic);
            db.SaveChanges();
            return RedirectToAction("FinishOrderCmpy");
        }
        public ActionResult NewOrdercmpy()
        {
            return View(db.NewOrderCmpies.ToList());
        }
        /// <summary>
        /// Company twin of NewOrderPvt_save: the server sets status "open", the current time and
        /// the session user before the insert, whatever the form sent.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult NewOrderCmpy_save(NewOrderCmpy nw)
        {
            nw.status = "open";
            nw.dateTime = DateTime.Now;
            nw.User = Convert.ToString(Session["username"]);
            db.NewOrderCmpies.Add(nw);
            db.SaveChanges();
            return RedirectToAction("NewOrdercmpy");
        }
        /// <summary>
        /// Plain form pages; AddclientPvt, AddclientCmpy and the service add actions redirect back
        /// to these after saving.
        /// </summary>
        public ActionResult PrivateClient()
        {
            return View();
        }
        public ActionResult CompanyClient()
        {
            return View();
        }
        public ActionResult ClientListPvt()
        {
            return View(db.clientPrivates.ToList());
        }
        public ActionResult ClientListCmpy()
        {
            return View(db.clientCompanies.ToList());
        }
        public ActionResult PrivateService()
        {
            return View();
        }
        public ActionResult CompanyService()
        {
            return View();
        }
        public ActionResult ServiceListPvt()
        {
            return View(db.privateServices.ToList());
        }
        public ActionResult ServiceListCmpy()
        {
            return View(db.companyServices.ToList());
        }
        /// <summary>
        /// The status filters compare against fixed strings in the database. Creation sets "open"
        /// and the edit forms post whatever status they choose, so an order shows in at most one of
        /// the open, pending and finish lists and in none when its status holds any other value.
        /// </summary>
        public ActionResult OpenOrderPvt()
        {
          
            return View(db.NewOrderPvts.Where(x => x.status == "open").ToList());
        }
        public ActionResult OpenOrderCmpy()
        {

            return View(db.NewOrderCmpies.Where(x => x.status == "open").ToList());
        }
        public ActionResult PendingOrderPvt()
        {


            return View(db.NewOrderPvts.Where(x => x.status == "pending").ToList());
        }
        public ActionResult PendingOrderCmpy()
        {


            return View(db.NewOrderCmpies.Where(x => x.status == "pending").ToList());
        }
        public ActionResult FinishOrderPvt()
        {
            return View(db.NewOrderPvts.Where(x => x.status == "finish").ToList());
        }
        public ActionResult FinishOrderCmpy()
        {
            return View(db.NewOrderCmpies.Where(x => x.status == "finish").ToList());
        }
        /// <summary>
        /// Lists every private invoice; SearchInvoicePvt below filters the same table.
        /// </summary>
        public ActionResult MyInvoice()
        {
            return View(db.InovicePvts.ToList());
        }
        public ActionResult MyInvoiceCmpy()
        {
            return View(db.InvoiceCmpies.ToList());
        }
        public ActionResult OrderReport()
        {
            return View();
        }
        public ActionResult Profile()
        {
            return View();
        }
        public ActionResult SellPurchase()
        {
            return View();
        }
        
        public ActionResult SellPurchaseOld()
        {
            return View();
        }
        /// <summary>
        /// From here through Ad, each action renders the view named after it with no model; the
        /// numbered twins such as Bmw1 are separate views of their own.
        /// </summary>
        public ActionResult Audi()
        {
            return View();
        }
        public ActionResult Bmw()
        {
            return View();
        }
        public ActionResult Corolla()
        {
            return View();
        }
        public ActionResult Cultus()
        {
            return View();
        }
        public ActionResult HondaCivic()
        {
            return View();
        }
        public ActionResult Mehran()
        {
            return View();
        }
        public ActionResult Sport()
        {
            return View();
        }
        public ActionResult Suzuki()
        {
            return View();
        }
        public ActionResult Swift()
        {
            return View();
        }
        public ActionResult Toyota()
        {
            return View();
        }
        public ActionResult HondaCity()
        {
            return View();
        }
        public ActionResult Yamaha()
        {
            return View();
        }
        public ActionResult Bmw1()
        {
            return View();
        }
        public ActionResult HondaCivic1()
        {
            return View();
        }
        public ActionResult Mehran1()
        {
            return View();
        }
        public ActionResult Suzuki1()
        {
            return View();
        }
        public ActionResult Swift1()
        {
            return View();
        }
        public ActionResult Toyota1()
        {
            return View();
        }
        public ActionResult HondaCity1()
        {
            return View();
        }
        public ActionResult Audi1()
        {
            return View();
        }
        public ActionResult Cultus1()
        {
            return View();
        }
        public ActionResult Sport1()
        {
            return View();
        }
        public ActionResult Yamaha1()
        {
            return View();
        }
        public ActionResult Corolla1()
        {
            return View();
        }
        public ActionResult Buy()
        {
            return View();
        }
        public ActionResult Buy1()
        {
            return View();
        }
        public ActionResult Ad()
        {
            return View();
        }
       /// <summary>
       /// Lists the BuyNewCars rows that AddNC inserts; adminCheck below lists the BuyOldCars rows
       /// from AddOC.
       /// </summary>
       public ActionResult Check_buyOld()
        {
            return View(db.BuyNewCars.ToList());
        }
        public ActionResult adminCheck()
        {
            return View(db.BuyOldCars.ToList());
        }
        public ActionResult Check_Add()
        {
            return View(db.Adds.ToList());
        }
        /// <summary>
        /// Lists all user accounts, including those OnAuthorization checks for the Admin role;
        /// DeleteLogin removes them.
        /// </summary>
        public ActionResult User()
        {
            return View(db.Users.ToList());
        }
        public ActionResult Feedback()
        {
            return View(db.feebdbacks.ToList());
        }
        /// <summary>
        /// Inserts the posted client exactly as bound, with no server-set fields, then returns to
        /// the empty form so another can be entered. The same pattern serves the private client,
        /// both service kinds, ads and the two car tables below.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddclientCmpy(clientCompany cc)
        {
            db.clientCompanies.Add(cc);
            db.SaveChanges();

            return RedirectToAction("CompanyClient");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddclientPvt(clientPrivate cp)
        {
            db.clientPrivates.Add(cp);
            db.SaveChanges();

            return RedirectToAction("PrivateClient");

        }
        
       [HttpPost, ValidateAntiForgeryToken]
       public ActionResult AddserviceCmpy(companyService cs)
        {
            db.companyServices.Add(cs);
            db.SaveChanges();

            return RedirectToAction("CompanyService");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddservicePvt(privateService ps)
        {
            db.privateServices.Add(ps);
            db.SaveChanges();

            return RedirectToAction("PrivateService");

        }
    
        /// <summary>
        /// Ad, new-car and old-car posts save the bound row and redirect back to the Ad, Buy1 and
        /// Buy pages respectively.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Addad(Add ad)
        {
            db.Adds.Add(ad);
            db.SaveChanges();

            return RedirectToAction("Ad");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddNC(BuyNewCar nc)
        {
            db.BuyNewCars.Add(nc);
            db.SaveChanges();

            return RedirectToAction("Buy1");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddOC(BuyOldCar oc)
        {
            db.BuyOldCars.Add(oc);
            db.SaveChanges();

            return RedirectToAction("Buy");

        }
        /// <summary>
        /// Find returns null for an unknown id and Remove then throws, so nothing is saved. Delete,
        /// DeletePP and DeleteFP all remove from the same private order table whatever the order's
        /// status; they differ only in which list they return to.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            var del = db.NewOrderPvts.Find(id);
            db.NewOrderPvts.Remove(del);
            db.SaveChanges();
            return RedirectToAction("OpenOrderPvt");
        }
      
        /// <summary>
        /// Deletes a user account by key; once its row is gone that name no longer passes
        /// OnAuthorization.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteLogin(int id)
        {
            var del = db.Users.Find(id);
            db.Users.Remove(del);
            db.SaveChanges();
            return RedirectToAction("User");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeletePP(int id)
        {
            var del = db.NewOrderPvts.Find(id);
            db.NewOrderPvts.Remove(del);
            db.SaveChanges();
            return RedirectToAction("PendingOrderPvt");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteFP(int id)
        {
            var del = db.NewOrderPvts.Find(id);
            db.NewOrderPvts.Remove(del);
            db.SaveChanges();
            return RedirectToAction("FinishOrderPvt");
        }
        /// <summary>
        /// Company order deletes mirror the private ones: the same Find-then-Remove behaviour on a
        /// missing id, three copies that differ only in the list they redirect to.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpy(int id)
        {
            var del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("OpenOrderCmpy");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpyPending(int id)
        {
            var del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("PendingOrderCmpy");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpyFinish(int id)
        {
            var del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("FinishOrderCmpy");
        }
        /// <summary>
        /// The service, client, invoice and feedback deletes below follow the same Find, Remove,
        /// SaveChanges, redirect sequence on their own tables.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteServicePvt(int id)
        {
            var del = db.privateServices.Find(id);
            db.privateServices.Remove(del);
            db.SaveChanges();
            return RedirectToAction("ServiceListPvt");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteServiceCmpy(int id)
        {
            var del = db.companyServices.Find(id);
            db.companyServices.Remove(del);
            db.SaveChanges();
            return RedirectToAction("ServiceListCmpy");

        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteClientPvt(int id)
        {
            var del = db.clientPrivates.Find(id);
            db.clientPrivates.Remove(del);
            db.SaveChanges();
            return RedirectToAction("ClientListPvt");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteInvoicePvt(int id)
        {
            var del = db.InovicePvts.Find(id);
            db.InovicePvts.Remove(del);
            db.SaveChanges();
            return RedirectToAction("MyInvoice");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteInvoiceCmpy(int id)
        {
            var del = db.InvoiceCmpies.Find(id);
            db.InvoiceCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("MyInvoiceCmpy");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteClientCmpy(int id)
        {
            var del = db.clientCompanies.Find(id);
            db.clientCompanies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("ClientListCmpy");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Deletefeedback(int id)
        {
            var del = db.feebdbacks.Find(id);
            db.feebdbacks.Remove(del);
            db.SaveChanges();
            return RedirectToAction("Feedback");
        }
        /// <summary>
        /// GET half of an edit pair: loads the private client by key as the form model; an unknown
        /// id gives the view a null model.
        /// </summary>
        public ActionResult update(int id)
        {
            var record = db.clientPrivates.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDate1(clientPrivate tb)
        {
            var record = db.clientPrivates.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.firstName = tb.firstName;
            record.lastName = tb.lastName;
            record.phoneNo = tb.phoneNo;
            record.mobile = tb.mobile;
            record.email = tb.email;
            record.streetAddress = tb.streetAddress;
            record.postcode = tb.postcode;
            record.city = tb.city;
            record.country = tb.country;
            db.SaveChanges();
            return RedirectToAction("ClientListPvt");
        }
        /// <summary>
        /// Company client edit pair, following the same load, copy, save pattern with the company
        /// fields.
        /// </summary>
        public ActionResult updateCmpy(int id)
        {
            var record = db.clientCompanies.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateClient(clientCompany tb)
        {
            var record = db.clientCompanies.Find(tb.Id);
            record.orgNo = tb.orgNo;
            record.companyName = tb.companyName;
            record.customerNumber = tb.customerNumber;
            record.contactPerson = tb.contactPerson;
            record.phone = tb.phone;
            record.mobile = tb.mobile;
            record.compyPhone = tb.compyPhone;
            record.compyFax = tb.compyFax;
            record.email = tb.email;
            record.streetAddress = tb.streetAddress;
            record.postcode = tb.postcode;
            record.city = tb.city;
            record.country = tb.country;
            db.SaveChanges();
            return RedirectToAction("ClientListCmpy");
        }
        public ActionResult updateSerPvt(int id)
        {
            var record = db.privateServices.Find(id);
            return View(record);
        }
        /// <summary>
        /// Only category, service type, name and the two price fields are copied; any other column
        /// of the service keeps its stored value.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDatePvt(privateService tb)
        {
            var record = db.privateServices.Find(tb.Id);
            record.chooseCategory = tb.chooseCategory;
            record.chooseServiceType = tb.chooseServiceType;
            record.serviceName = tb.serviceName;
            record.priceVAT = tb.priceVAT;
            record.priceInc = tb.priceInc;
            db.SaveChanges();
            return RedirectToAction("ServiceListPvt");
        }
        public ActionResult updateSerCmpy(int id)
        {
            var record = db.companyServices.Find(id);
            return View(record);
        }
        /// <summary>
        /// Company service edit adds companyName and uses chooseService where the private version
        /// uses chooseServiceType.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateCompy(companyService tb)
        {
            var record = db.companyServices.Find(tb.Id);
            record.chooseCategory = tb.chooseCategory;
            record.chooseService = tb.chooseService;
            record.serviceName = tb.serviceName;
            record.priceVAT = tb.priceVAT;
            record.priceInc = tb.priceInc;
            record.companyName = tb.companyName;
            db.SaveChanges();
            return RedirectToAction("ServiceListCmpy");
        }
        /// <summary>
        /// The three private order edit pairs differ only in the list they return to and in the
        /// mail step of upDateFinish.
        /// </summary>
        public ActionResult updateOO(int id)
        {
            var record = db.NewOrderPvts.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateOpen(NewOrderPvt tb)
        {
            var record = db.NewOrderPvts.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.firstName = tb.firstName;
            record.lastName = tb.lastName;
            record.phoneNo = tb.phoneNo;
            record.mobile = tb.mobile;
            record.email = tb.email;
            record.streetAddress = tb.streetAddress;
            record.postcode = tb.postcode;
            record.city = tb.city;
            record.country = tb.country;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            
            db.SaveChanges();
            return RedirectToAction("OpenOrderPvt");
        }
        public ActionResult updatePO(int id)
        {
            var record = db.NewOrderPvts.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDatePending(NewOrderPvt tb)
        {
            var record = db.NewOrderPvts.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.firstName = tb.firstName;
            record.lastName = tb.lastName;
            record.phoneNo = tb.phoneNo;
            record.mobile = tb.mobile;
            record.email = tb.email;
            record.streetAddress = tb.streetAddress;
            record.postcode = tb.postcode;
            record.city = tb.city;
            record.country = tb.country;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            db.SaveChanges();
            return RedirectToAction("PendingOrderPvt");
        }
        public ActionResult updateFO(int id)
        {
            var record = db.NewOrderPvts.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateFinish(NewOrderPvt tb)
        {
            var record = db.NewOrderPvts.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.firstName = tb.firstName;
            record.lastName = tb.lastName;
            record.phoneNo = tb.phoneNo;
            record.mobile = tb.mobile;
            record.email = tb.email;
            record.streetAddress = tb.streetAddress;
            record.postcode = tb.postcode;
            record.city = tb.city;
            record.country = tb.country;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            // Mail is sent only when the posted status equals "Finish" exactly, using C#'s
            // case-sensitive string comparison.
            if (record.status == "Finish")
            {
                // record.User now holds the name from the post, so the message goes to the account
                // the form names as owner.
                mail(record.User);
            }
            // Saving after the mail call means a user lookup failure inside mail leaves these
            // edits unsaved, while a send failure is caught inside mail and the save still
            // happens.
            db.SaveChanges();
            return RedirectToAction("FinishOrderPvt");
        }
        public ActionResult updateOC(int id)
        {
            var record = db.NewOrderCmpies.Find(id);
            return View(record);
        }
        /// <summary>
        /// Company orders carry companyList and contactPerson instead of personal address fields;
        /// as with private orders, status, dateTime and User come from the post.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateOCompy(NewOrderCmpy tb)
        {
            var record = db.NewOrderCmpies.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.companyList = tb.companyList;
            record.contactPerson = tb.contactPerson;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            db.SaveChanges();
            return RedirectToAction("OpenOrderCmpy");
        }
        public ActionResult updatePC(int id)
        {
            var record = db.NewOrderCmpies.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDatePCompy(NewOrderCmpy tb)
        {
            var record = db.NewOrderCmpies.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.companyList = tb.companyList;
            record.contactPerson = tb.contactPerson;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            db.SaveChanges();
            return RedirectToAction("PendingOrderCmpy");
        }
        public ActionResult updateFC(int id)
        {
            var record = db.NewOrderCmpies.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateFCompy(NewOrderCmpy tb)
        {
            var record = db.NewOrderCmpies.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.companyList = tb.companyList;
            record.contactPerson = tb.contactPerson;
            record.serviceCategory = tb.serviceCategory;
            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription = tb.orderDescription;
            record.status = tb.status;
            record.dateTime = tb.dateTime;
            record.User = tb.User;
            // Same exact "Finish" check and mail-before-save order as upDateFinish.
            if (record.status == "Finish")
            {
                mail(record.User);
            }
            db.SaveChanges();
            return RedirectToAction("FinishOrderCmpy");
        }
        /// <summary>
        /// Sends a fixed order-finished text to the e-mail address stored for the user named u.
        /// </summary>
        public void mail(string u)
        {
            // First runs outside the try, so a name with no matching user throws to the calling
            // edit action instead of being caught here.
            var rec = db.Users.First(x => x.userName == u);
            try
            {
                MailMessage mail = new MailMessage();
                // The parameterless SmtpClient takes host, port and credentials from the
                // application's configured mail settings.
                SmtpClient smtp = new SmtpClient();
                mail.From = new MailAddress("orders@carworkshop.example");
                // To.Add parses the stored address, so a malformed one throws inside the try and
                // is handled by the catch below.
                mail.To.Add(rec.email);
                mail.Body = " Dear  " + rec.userName + Environment.NewLine
               +
                Environment.NewLine + "your order is finish. " + Environment.NewLine
                + "Thank you for choosing our services.  " + Environment.NewLine
                + "Hope you liked it. :" + Environment.NewLine
                + "Thank you "
                ;
                mail.Subject = "Order update";
                smtp.Send(mail);



            }
            catch (Exception ex)
            {
                // Failures while building or sending the message end here, so the calling edit
                // still goes on to SaveChanges.
                Console.WriteLine(ex.GetBaseException());
                Console.ReadLine();
            }
        }
        /// <summary>
        /// Company invoice edit pair: the post replaces every listed field, Status included.
        /// </summary>
        public ActionResult updateInvoiceCmpy(int id)
        {
            var record = db.InvoiceCmpies.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDate_InvoiceCompy(InvoiceCmpy tb)
        {
            var record = db.InvoiceCmpies.Find(tb.Id);
            record.InvoiceNo = tb.InvoiceNo;
            record.CmpyNo = tb.CmpyNo;
            record.OrdersFrom = tb.OrdersFrom;
            record.OrderTo = tb.OrderTo;
            record.InvoiceDate = tb.InvoiceDate;
            record.OCR = tb.OCR;
            record.ExpDate = tb.ExpDate;
            record.OurReference = tb.OurReference;
            record.ContactPerson = tb.ContactPerson;
            record.Interest = tb.Interest;
            record.ReminderFee = tb.ReminderFee;
            record.UserName = tb.UserName;
            record.OrderNo = tb.OrderNo;
            record.Status = tb.Status;
            db.SaveChanges();
            return RedirectToAction("MyInvoiceCmpy");
        }
        public ActionResult updateInvoicePvt(int id)
        {
            var record = db.InovicePvts.Find(id);
            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDate_InvoicePvt(InovicePvt tb)
        {
            // The private invoice has its own field set, with InterestRate, RemainderFee and
            // OurRefernce in place of the company invoice's Interest, ReminderFee and
            // OurReference, so the two edit forms bind to different property names.
            var record = db.InovicePvts.Find(tb.Id);
            record.InvoiceNo = tb.InvoiceNo;
            record.OrderNo = tb.OrderNo;
            record.OCR = tb.OCR;
            record.InvoiceDate = tb.InvoiceDate;
            record.ExpDate = tb.ExpDate;
            record.OurRefernce = tb.OurRefernce;
            record.InterestRate = tb.InterestRate;
            record.RemainderFee = tb.RemainderFee;
            record.UserName = tb.UserName;
            record.Status = tb.Status;
            db.SaveChanges();
            return RedirectToAction("MyInvoice");
        }
        /// <summary>
        /// Every argument must occur as a substring of its column, and all five conditions must
        /// hold at once; Contains becomes a SQL LIKE pattern, so matching follows the database
        /// collation. With a set to "nn" and the other four matching, a client named Anna or Lynn
        /// is kept. The query runs only when the JSON result serializes it, and AllowGet lets the
        /// browser call this with GET.
        /// </summary>
        public JsonResult Searcha(string a, string b, string c, string d, string e)
        {
            var x = from client in db.clientPrivates
                    where
                   client.firstName.Contains(a) && client.lastName.Contains(b) && client.email.Contains(c) && client.licensePlate.Contains(d) && client.phoneNo.Contains(e)
                    select client;

            

           return Json(x,JsonRequestBehavior.AllowGet);
        }
      /// <summary>
      /// Same all-conditions substring search over company clients, with a to e matched against
      /// organisation number, company name, contact person, phone and email.
      /// </summary>
      public JsonResult Searchb(string a, string b, string c, string d, string e)
        {
            var x = from client in db.clientCompanies
                    where
                   client.orgNo.Contains(a) && client.companyName.Contains(b) && client.contactPerson.Contains(c) && client.phone.Contains(d) && client.email.Contains(e)
                    select client;



            return Json(x, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Private services matched on category, service type and service name, in the argument
        /// order a, b, c.
        /// </summary>
        public JsonResult Searchc(string a,string b, string c)
        {
            var x = from service in db.privateServices
                    where
                   service.chooseCategory.Contains(a) && service.chooseServiceType.Contains(b) && service.serviceName.Contains(c)
                    select service;



            return Json(x, JsonRequestBehavior.AllowGet);
        }
        /// <summary>
        /// Company services matched on category, service, company name and service name, in the
        /// argument order a to d.
        /// </summary>
        public JsonResult Searchd(string a, string b, string c,string d)
        {
            var x = from service in db.companyServices
                    where
                   service.chooseCategory.Contains(a) && service.chooseService.Contains(b) && service.companyName.Contains(c) && service.serviceName.Contains(d)
                    select service;



            return Json(x, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// InvoiceDate and ExpDate are matched with Contains, so they are text columns and a
        /// partial value keeps any invoice whose stored text includes it.
        /// </summary>
        public JsonResult SearchInvoicePvt(string a, string b)
        {
            var x = from invoice in db.InovicePvts
                    where
                   invoice.InvoiceDate.Contains(a) && invoice.ExpDate.Contains(b)
                    select invoice;

            return Json(x, JsonRequestBehavior.AllowGet);
        }

        public JsonResult SearchInvoiceCmpy(string a, string b)
        {
            var x = from invoice in db.InvoiceCmpies
                    where
                   invoice.InvoiceDate.Contains(a) && invoice.ExpDate.Contains(b)
                    select invoice;

            return Json(x, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// clitype chooses the tables: "Private" searches private orders with private service
        /// prices, "Company" searches company orders with company prices, and any other value,
        /// compared case-sensitively, returns false. An order matches when its category contains a,
        /// its plate contains b and its chassis number contains c.
        /// </summary>
        public JsonResult SearchResult(string a, string clitype, string b, string c)
        {
            if (clitype == "Private")
            {
                // Each result carries Id, dateTime, plate, chassis and z, a list of priceVAT
                // values from every private service whose category contains a; z does not depend
                // on the order, so every row gets the same list. With a set to "Oil", each
                // matching order comes back with the prices of all services whose category
                // contains "Oil".
                var x = from order in db.NewOrderPvts
                        where
                       order.licensePlate.Contains(b) && order.chassiNo.Contains(c) && order.serviceCategory.Contains(a)
                        select new { Id = order.Id, dateTime = order.dateTime, licensePlate = order.licensePlate, chassiNo = order.chassiNo, z = from service in db.privateServices.Where(y => y.chooseCategory.Contains(a)) select new { service.priceVAT } };

                if (x != null)
                {
                    return Json(x, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(false, JsonRequestBehavior.AllowGet);
                }
            }
            else if (clitype == "Company")
            {
                // Company branch mirrors the private one over NewOrderCmpies, taking its z prices
                // from companyServices.
                var x = from order in db.NewOrderCmpies
                        where
                       order.licensePlate.Contains(b) && order.chassiNo.Contains(c) && order.serviceCategory.Contains(a)
                        select new { Id = order.Id, dateTime = order.dateTime, licensePlate = order.licensePlate, chassiNo = order.chassiNo, z = from service in db.companyServices.Where(y => y.chooseCategory.Contains(a)) select new { service.priceVAT } };

                if (x != null)
                {
                    return Json(x, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(false, JsonRequestBehavior.AllowGet);
                }
            }
            else
            {
                return Json(false, JsonRequestBehavior.AllowGet);
            }
        }
    }

}
