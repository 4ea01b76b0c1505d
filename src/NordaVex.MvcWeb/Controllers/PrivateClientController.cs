/*
 * Runs the private-client area of the web app, giving create, list, edit and delete actions over
 * orders, invoices, services, ads and car purchase records through one Entity Framework context.
 * OnAuthorization checks the session user against the Users table before any action runs, and
 * redirects anyone who fails the check. Orders move between lists by a status string ("open",
 * "pending", "finish"), and the three order lists filter on it. POST actions validate the
 * anti-forgery token, save, then redirect to a list page. The JSON actions filter with substring
 * matches for client-side lookups.
 */
using NordaVex.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace NordaVex.Controllers
{
    public class PrivateClientController : Controller
    {
        //
        // GET: /PrivateClient/


        Database1Entities db = new Database1Entities();
        // only the logged-in user of this area reaches its actions
        protected override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Convert.ToString turns a missing session entry into an empty string rather than
            // null, so the query below always gets a string to compare.
            string name = Convert.ToString(Session["username"]);
            // The user must match on all three columns at once: the user name, role
            // "PrivateClient" and type "Client". A user with the right name but another role or
            // type is turned away.
            if (db.Users.Where(x => x.userName.Equals(name) && x.role.Equals("PrivateClient") && x.type.Equals("Client")).FirstOrDefault() == null)
            {
                // Setting Result here stops the requested action from running, and the browser is
                // sent to Home/AutoCare instead.
                filterContext.Result = RedirectToAction("AutoCare", "Home");
            }
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult NewOrderPvt_save(NewOrderPvt nw)
        {
       
            // The server fills status, time and owner and overwrites any posted values. A new
            // order therefore always starts as "open" and shows up in OpenOrderPvt.
            nw.status = "open";
            nw.dateTime = System.DateTime.Now;
            // The owner is taken from the session, not from the form.
            nw.User = Convert.ToString(Session["username"]);
            db.NewOrderPvts.Add(nw);
           
            db.SaveChanges();
            return RedirectToAction("NewOrderPvt");

        }


        public ActionResult NewOrderPvt()
        {
            // Lists every order, whatever its status or owner.
            return View(db.NewOrderPvts.ToList());
        }
        public ActionResult Invoice_private(int Id)
        {
            // First throws if no order has this Id, so the Id must exist.
            NewOrderPvt op = db.NewOrderPvts.First(x => x.Id == Id);
            return View(op);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult SaveInovicepvt(InovicePvt Ip)
        {
            // The status is forced to "finish" whatever was posted. SaveInovicepvt1 below does the
            // same and differs only in its redirect target.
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
        public ActionResult PrivateService()
        {
            return View();
        }
        public ActionResult ServiceListPvt()
        {
            return View(db.privateServices.ToList());
        }

        public ActionResult OpenOrderPvt()
        {
            // These filters compare exact strings, so a status must be spelled exactly as the
            // creating and editing actions write it, or the order appears in none of the three
            // lists.
            return View(db.NewOrderPvts.Where(x => x.status == "open").ToList());
        }

        public ActionResult PendingOrderPvt()
        {
            return View(db.NewOrderPvts.Where(x => x.status == "pending").ToList());
        }

        public ActionResult FinishOrderPvt()
        {
            return View(db.NewOrderPvts.Where(x => x.status == "finish").ToList());
        }


        public ActionResult MyInvoice()
        {
            // Lists every invoice with no filter.
            return View(db.InovicePvts.ToList());

        }

        public ActionResult OrderReport()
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
         /// This action and the ones after it up to Profile render their views with no model,
         /// except Ad, which passes every row of Adds.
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
            return View(db.Adds.ToList());
        }

        public ActionResult Profile()
        {
            return View();
        }

  
       


       
        

   
     
         /// <summary>
         /// Unlike NewOrderPvt_save, this does not set User, so the owner is whatever the form
         /// posted. The status still starts as "open".
         /// </summary>
         [HttpPost, ValidateAntiForgeryToken]
         public ActionResult AddPvt(NewOrderPvt tb)
        {
            tb.dateTime=System.DateTime.Now;
            tb.status="open";
            db.NewOrderPvts.Add(tb);
            db.SaveChanges();
            return RedirectToAction("NewOrderPvt");

        }
         [HttpPost, ValidateAntiForgeryToken]
         public ActionResult AddservicePvt(privateService ps)
        {
            db.privateServices.Add(ps);
            db.SaveChanges();
            return RedirectToAction("PrivateService");
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // Find returns null for an unknown id, and Remove does not accept null, so the id must
            // exist. DeletePP and DeleteFP work the same way and differ only in which list they
            // return to.
            var op = db.NewOrderPvts.Find(id);
            db.NewOrderPvts.Remove(op);
            db.SaveChanges();
            return RedirectToAction("OpenOrderPvt");
        }
         [HttpPost, ValidateAntiForgeryToken]
         public ActionResult DeletePP(int id)
        {
            var op = db.NewOrderPvts.Find(id);
            db.NewOrderPvts.Remove(op);
            db.SaveChanges();
            return RedirectToAction("PendingOrderPvt");
        }

         [HttpPost, ValidateAntiForgeryToken]
         public ActionResult DeleteFP(int id)
         {
             var op = db.NewOrderPvts.Find(id);
             db.NewOrderPvts.Remove(op);
             db.SaveChanges();
             return RedirectToAction("FinishOrderPvt");
         }


        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteServicePvt(int id)
        {
            // The id must name an existing service, for the same reason as in the order deletes.
            var ps = db.privateServices.Find(id);
            db.privateServices.Remove(ps);
            db.SaveChanges();
            return RedirectToAction("ServiceListPvt");
        }
         [HttpPost, ValidateAntiForgeryToken]
         public ActionResult DeleteInvoicePvt(int id)
        {
            var ip = db.InovicePvts.Find(id);
            db.InovicePvts.Remove(ip);
            db.SaveChanges();
            return RedirectToAction("MyInvoice");
        }

        public ActionResult updateInvoicePvt(int id)
        {
            var ip = db.InovicePvts.Find(id);

            return View(ip);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDate_InvoicePvt(InovicePvt tb)
        {
            // The tracked entity is loaded and the posted fields are copied onto it one by one.
            // SaveChanges then updates only these columns, and any column not listed keeps its
            // stored value.
            var Ip = db.InovicePvts.Find(tb.Id);
            Ip.InvoiceNo = tb.InvoiceNo;
            Ip.OrderNo = tb.OrderNo;
            Ip.OCR = tb.OCR;
            Ip.InvoiceDate = tb.InvoiceDate;
            Ip.ExpDate = tb.ExpDate;
            Ip.OurRefernce = tb.OurRefernce;
            Ip.InterestRate = tb.InterestRate;
            Ip.RemainderFee = tb.RemainderFee;
            Ip.UserName = tb.UserName;
            Ip.Status = tb.Status;
            db.SaveChanges();

            return RedirectToAction("MyInvoice");
        }


        public ActionResult updateSerPvt(int id)
        {
            var ps = db.privateServices.Find(id);

            return View(ps);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDatePvt(privateService tb)
        {
            var ps = db.privateServices.Find(tb.Id);
            ps.chooseCategory = tb.chooseCategory;
            ps.chooseServiceType = tb.chooseServiceType;
            ps.serviceName = tb.serviceName;
            ps.priceVAT = tb.priceVAT;
            ps.priceInc = tb.priceInc;
            db.SaveChanges();



            return RedirectToAction("ServiceListPvt");
        }


         public ActionResult updateOO(int id)
        {
            var n = db.NewOrderPvts.Find(id);
           
            return View(n);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateOpen(NewOrderPvt tb)
        {
            // Every field is copied, status included. Editing an order from "open" to "pending"
            // moves it from OpenOrderPvt to PendingOrderPvt. The date and owner also come from the
            // form instead of being kept.
            var n = db.NewOrderPvts.Find(tb.Id);
            n.licensePlate = tb.licensePlate;
            n.chassiNo = tb.chassiNo;
            n.firstName = tb.firstName;
            n.lastName = tb.lastName;
            n.phoneNo = tb.phoneNo;
            n.mobile = tb.mobile;
            n.email = tb.email;
            n.streetAddress = tb.streetAddress;
            n.postcode = tb.postcode;
            n.city = tb.city;
            n.country = tb.country;
            n.serviceCategory = tb.serviceCategory;
            n.service = tb.service;
            n.choosenService = tb.choosenService;
            n.orderDescription = tb.orderDescription;
            n.status = tb.status;
            n.dateTime = tb.dateTime;
            n.User = tb.User;
            db.SaveChanges();
            return RedirectToAction("OpenOrderPvt");
        }


         public ActionResult updatePO(int id)
        {
            var n = db.NewOrderPvts.Find(id);

            return View(n);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDatePending(NewOrderPvt tb)
        {
            // Same copy as upDateOpen; the only difference is the list the browser is sent back
            // to.
            var n = db.NewOrderPvts.Find(tb.Id);
            n.licensePlate = tb.licensePlate;
            n.chassiNo = tb.chassiNo;
            n.firstName = tb.firstName;
            n.lastName = tb.lastName;
            n.phoneNo = tb.phoneNo;
            n.mobile = tb.mobile;
            n.email = tb.email;
            n.streetAddress = tb.streetAddress;
            n.postcode = tb.postcode;
            n.city = tb.city;
            n.country = tb.country;
            n.serviceCategory = tb.serviceCategory;
            n.service = tb.service;
            n.choosenService = tb.choosenService;
            n.orderDescription = tb.orderDescription;
            n.status = tb.status;
            n.dateTime = tb.dateTime;
            n.User = tb.User;
            db.SaveChanges();
            return RedirectToAction("PendingOrderPvt");
        }




            public ActionResult updateFO(int id)
        {
            var n = db.NewOrderPvts.Find(id);

            return View(n);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult upDateFinish(NewOrderPvt tb)
        {
            // Same copy as upDateOpen, redirecting to the finished list.
            var n = db.NewOrderPvts.Find(tb.Id);
            n.licensePlate = tb.licensePlate;
            n.chassiNo = tb.chassiNo;
            n.firstName = tb.firstName;
            n.lastName = tb.lastName;
            n.phoneNo = tb.phoneNo;
            n.mobile = tb.mobile;
            n.email = tb.email;
            n.streetAddress = tb.streetAddress;
            n.postcode = tb.postcode;
            n.city = tb.city;
            n.country = tb.country;
            n.serviceCategory = tb.serviceCategory;
            n.service = tb.service;
            n.choosenService = tb.choosenService;
            n.orderDescription = tb.orderDescription;
            n.status = tb.status;
            n.dateTime = tb.dateTime;
            n.User = tb.User;
            db.SaveChanges();



            return RedirectToAction("FinishOrderPvt");
        }



     
        /// <summary>
        /// Only clitype "Private" searches. b must appear in the licence plate, c in the chassis
        /// number and a in the service category. Any other clitype returns false.
        /// </summary>
        public JsonResult SearchResult(string a, String clitype, string b, string c)
        {
         
            if (clitype == "Private")
            {
                // Each result row carries z, the priceVAT of every service whose category contains
                // a, so one order can list several prices. The query is built lazily and runs when
                // Json serialises it, which is still inside this request while the context is
                // alive.
                var records = (from order in db.NewOrderPvts
                          where order.licensePlate.Contains(b) && order.chassiNo.Contains(c) && order.serviceCategory.Contains(a)
                          select new { order.Id, order.dateTime, order.licensePlate, order.chassiNo, z = db.privateServices.Where(y => y.chooseCategory.Contains(a)).Select(y => new { y.priceVAT }) });

                if (records != null)
                {

                    return Json(records, JsonRequestBehavior.AllowGet);
                }

                return Json(false, JsonRequestBehavior.AllowGet);
            }

            return Json(false, JsonRequestBehavior.AllowGet);
        }

        public JsonResult Searchc(string a, string b, string c)
        {
            // A service is returned only when all three substrings match: a in the category, b in
            // the service type and c in the service name.
            var services = db.privateServices.Where(x => x.chooseCategory.Contains(a) && x.chooseServiceType.Contains(b) && x.serviceName.Contains(c)).ToList();
            return Json(services, JsonRequestBehavior.AllowGet);
        }


        public JsonResult SearchInvoicePvt(string a, string b)
        {
            // The invoice date and expiry date are matched as text with Contains, so a partial
            // fragment of the stored text is enough to match.
            var invoices = db.InovicePvts.Where(x => x.InvoiceDate.Contains(a) && x.ExpDate.Contains(b)).ToList();
            return Json(invoices, JsonRequestBehavior.AllowGet);
        }


        public ActionResult InvicePvt(int id)
        {
            var record = db.InovicePvts.Find(id);

            return View(record);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult IPvt(InovicePvt tb)
        {
            // Copies the same invoice fields as upDate_InvoicePvt onto the tracked row. The posted
            // Id must exist, because Find returns null for an unknown id.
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

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Addad(Add ad)
        {
            // The ad is saved exactly as posted, with no server-set fields, and the browser is
            // sent back to the list of ads.
            db.Adds.Add(ad);
            db.SaveChanges();
            return RedirectToAction("Ad");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddNC(BuyNewCar nc)
        {
            // New-car purchases return to Buy1.
            db.BuyNewCars.Add(nc);
            db.SaveChanges();
            return RedirectToAction("Buy1");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AddOC(BuyOldCar oc)
        {
            // Used-car purchases return to Buy, the opposite page from AddNC.
            db.BuyOldCars.Add(oc);
            db.SaveChanges();
            return RedirectToAction("Buy");
        }
    }


}
