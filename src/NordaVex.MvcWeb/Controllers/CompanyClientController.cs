/*
 * Serves the company-client area by listing, creating, editing and deleting company orders,
 * company services and company invoices through one Entity Framework context, plus many actions
 * that only render a view. OnAuthorization runs before every action and checks the session user
 * name set at login against the Users table. Orders carry a status string, and the open, pending
 * and finish lists each filter on one value, so a new order lands in the open list and editing its
 * status moves it to another list. Posting actions call SaveChanges and then redirect to a list or
 * form action, and three JSON actions serve substring searches.
 */
using NordaVex.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Data.SqlClient;

namespace NordaVex.Controllers
{
    public class CompanyClientController : Controller
    {
        /// <summary>
        /// One context per controller instance; MVC creates a controller for each request, so every
        /// action in that request reads and writes through this context, and SaveChanges commits
        /// whatever the action added, removed or changed on it.
        /// </summary>
        Database1Entities db = new Database1Entities();
        // only the logged-in user of this area reaches its actions
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Runs before any action of this controller; once Result is set, the action is skipped
            // and the redirect is returned instead.
            string name = Convert.ToString(Session["username"]);
            // The user must match both role PrivateClient and type Company, the same pair that
            // makes Login send a user here, so an Admin or a Client-type user is redirected to the
            // home page.
            if (db.Users.Where(x => x.userName.Equals(name) && x.role.Equals("PrivateClient") && x.type.Equals("Company")).FirstOrDefault() == null)
            {
                filterContext.Result = RedirectToAction("AutoCare", "Home");
            }
        }
        // GET: CompanyClient
        public ActionResult NewOrdercmpy()
        {
            return View();
        }

        public ActionResult Invoice_company(int Id)
        {
            // First throws when no order has this Id, so the view is not rendered with a null
            // model.
            var record = db.NewOrderCmpies.First(x => x.Id == Id);

            return View(record);
        }



        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInovicecmpy(InvoiceCmpy Ic)
        {

            // Status is set to finish whatever the form posted; SaveInvoiceCmpy1 does the same
            // save and differs only in redirecting to the finished-orders list.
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

        public ActionResult CompanyService()
        {
            return View();
        }

        public ActionResult ServiceListCmpy()
        {
            return View(db.companyServices.ToList());
        }

        public ActionResult OpenOrderCmpy()
        {
            // Only orders whose status equals open appear; PendingOrderCmpy and FinishOrderCmpy do
            // the same for pending and finish, so an order edited to any other status shows in
            // none of the three lists.
            return View(db.NewOrderCmpies.Where(x => x.status == "open").ToList());
        }

        public ActionResult PendingOrderCmpy()
        {
            return View(db.NewOrderCmpies.Where(x => x.status =="pending").ToList());
        }

        public ActionResult FinishOrderCmpy()
        {
            return View(db.NewOrderCmpies.Where(x => x.status == "finish").ToList());
        }

        public ActionResult MyInvoiceCmpy()
        {
            // Returns every invoice row, with no filter by the logged-in user or by status.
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
        /// Each of these actions renders the view named after it with no model; the posts AddOC,
        /// AddNC and Addad redirect back to Buy, Buy1 and Ad.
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
      
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddCmpy(NewOrderCmpy nw)
        {
            // Server time and the status open are set here regardless of the form, which is what
            // puts each new order in the OpenOrderCmpy list.
            nw.dateTime = DateTime.Now;
            nw.status = "open";
            db.NewOrderCmpies.Add(nw);
            db.SaveChanges();
            return RedirectToAction("NewOrdercmpy");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddserviceCmpy(companyService cs)
        {
            db.companyServices.Add(cs);
            db.SaveChanges();
            return RedirectToAction("CompanyService");
        }
        
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpy(int id)
        {
            // Find returns null when no order has this id, and Remove then throws, so the redirect
            // is not reached; the pending and finish deletes below follow the same steps.
            NewOrderCmpy del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("OpenOrderCmpy");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpyPending(int id)
        {
            NewOrderCmpy del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("PendingOrderCmpy");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteCmpyFinish(int id)
        {
            NewOrderCmpy del = db.NewOrderCmpies.Find(id);
            db.NewOrderCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("FinishOrderCmpy");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteServiceCmpy(int id)
        {
            // Same find, remove and save steps as the order deletes, returning to the services
            // list.
            companyService del = db.companyServices.Find(id);
            db.companyServices.Remove(del);
            db.SaveChanges();
            return RedirectToAction("ServiceListCmpy");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteInvoiceCmpy(int id)
        {
            InvoiceCmpy del = db.InvoiceCmpies.Find(id);
            db.InvoiceCmpies.Remove(del);
            db.SaveChanges();
            return RedirectToAction("MyInvoiceCmpy");
        }


        public ActionResult updateInvoiceCmpy(int id)
        {
            // Find returns null for an unknown id, and the edit view then receives a null model.
            var record = db.InvoiceCmpies.Find(id);
            return View(record);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDate_InvoiceCompy(InvoiceCmpy tb)
        {
            // Posted values are copied onto the tracked row found by Id rather than attaching tb,
            // so SaveChanges writes only columns whose values changed; unlike the two save
            // actions, Status here comes from the form.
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


        public ActionResult updateSerCmpy(int id)
        {
            var record = db.companyServices.Find(id);
            return View(record);
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateCompy(companyService tb)
        {
            // Fields not assigned here keep their stored values, since only the tracked record is
            // saved and tb itself is never attached.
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



        public ActionResult updateOC(int id)
        {
            var record = db.NewOrderCmpies.Find(id);
            return View(record);
        }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateOCompy(NewOrderCmpy tb)
        {
            // Unlike AddCmpy, status and dateTime come from the form, so editing status here is
            // how an order moves between the open, pending and finish lists; upDatePCompy and
            // upDateFCompy copy the same fields and differ only in the list they return to.
            var record = db.NewOrderCmpies.Find(tb.Id);
            record.licensePlate = tb.licensePlate;
            record.chassiNo = tb.chassiNo;
            record.companyList = tb.companyList;
            record.contactPerson = tb.contactPerson;
            record.serviceCategory = tb.serviceCategory;

            record.service = tb.service;
            record.choosenService = tb.choosenService;
            record.orderDescription= tb.orderDescription;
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
            db.SaveChanges();
            return RedirectToAction("FinishOrderCmpy");
        }



        public JsonResult Searchd(string a, string b, string c, string d)
        {
            // All four terms must match as substrings of their columns; the query runs when Json
            // serializes it, and AllowGet lets a GET request receive the resulting array.
            var s = db.companyServices.Where(x =>
            x.chooseCategory.Contains(a) && x.chooseService.Contains(b) && x.companyName.Contains(c) && x.serviceName.Contains(d));
            return Json(s, JsonRequestBehavior.AllowGet);
        }



        public JsonResult SearchInvoiceCmpy(string a, string b)
        {
            // InvoiceDate and ExpDate are matched as text, so a partial date string narrows the
            // list to invoices whose stored dates contain it.
            var s = db.InvoiceCmpies.Where(x =>
       x.InvoiceDate.Contains(a)   &&  x.ExpDate.Contains(b));
            return Json(s, JsonRequestBehavior.AllowGet);
        }



        public JsonResult SearchResult(string a, string clitype, string b, string c)
        {


            // Only clitype Company is searched; any other value returns false to the caller.
            if (clitype == "Company")
            {
                // Orders are filtered by plate, chassis number and category substrings. For each
                // match, z lists the priceVAT of every service whose category contains a; that
                // subquery never refers to the order, so every returned order carries the same
                // price list.
                var records = from order in db.NewOrderCmpies
                              where order.licensePlate.Contains(b) && order.chassiNo.Contains(c) && order.serviceCategory.Contains(a)
                              select new
                              {
                                  order.Id,
                                  order.dateTime,
                                  order.licensePlate,
                                  order.chassiNo,
                                  z = from service in db.companyServices
                                      where service.chooseCategory.Contains(a)
                                      select new
                                      {
                                          service.priceVAT,
                                      },
                              };

                if (records != null)
                {
                    return Json(records, JsonRequestBehavior.AllowGet);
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



        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Addad(Add ad)
        {
            // Add, BuyNewCar and BuyOldCar rows are stored exactly as bound from the form, with no
            // field set or checked here.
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


    }
}
