-- wcpdatafile.mdb: the product and material datafile (an SQLite file; 024 GALDAVO.Data reads it through the
-- System.Data.OleDb stand-in). Column types follow the reader calls: INTEGER for GetInt32 (Jet Long),
-- REAL for GetDouble (Jet Double), DECIMAL for GetDecimal (Jet Decimal), BOOLEAN 0/1 for GetBoolean (Jet Yes/No),
-- TEXT for GetString. Names such as side_leght, lenght1, datsheet_pdf_ID and fctk_0#05 are the ones the code reads.
-- Numbers named *_pdf_ID, technical_dwg_ID, image_ID and picture_ID are files of the same name in the datafile zip.

-- Material libraries ----------------------------------------------------------------------------------------------
CREATE TABLE Lib_W_SO (ID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, gamma_M REAL NOT NULL, fm_k REAL NOT NULL, ft_0_k REAL NOT NULL,
  ft_90_k REAL NOT NULL, fc_0_k REAL NOT NULL, fc_90_k REAL NOT NULL, fv_k REAL NOT NULL, E0_mean REAL NOT NULL, E90_mean REAL NOT NULL,
  Gmean REAL NOT NULL, rho_k REAL NOT NULL);
-- EN 338 softwood classes [N/mm2, kg/m3]; gamma in kN/m3
INSERT INTO Lib_W_SO (ID, UserID, Mat_Group, Category, Standard, Mat, E, G, gamma, alfa, gamma_M, fm_k, ft_0_k, ft_90_k, fc_0_k, fc_90_k, fv_k, E0_mean, E90_mean, Gmean, rho_k) VALUES
(1, 0, 'Timber', 'Solid timber', 'EN 338', 'C16', 8000, 500, 3.7, 0.000005, 1.3, 16, 8.5, 0.4, 17, 2.2, 3.2, 8000, 270, 500, 310),
(2, 0, 'Timber', 'Solid timber', 'EN 338', 'C24', 11000, 690, 4.2, 0.000005, 1.3, 24, 14.5, 0.4, 21, 2.5, 4.0, 11000, 370, 690, 350),
(3, 0, 'Timber', 'Solid timber', 'EN 338', 'C30', 12000, 750, 4.6, 0.000005, 1.3, 30, 19, 0.4, 24, 2.7, 4.0, 12000, 400, 750, 380);

CREATE TABLE Lib_W_GL (ID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, gamma_M REAL NOT NULL, fm_k REAL NOT NULL, ft_0_k REAL NOT NULL,
  ft_90_k REAL NOT NULL, fc_0_k REAL NOT NULL, fc_90_k REAL NOT NULL, fv_k REAL NOT NULL, E0_mean REAL NOT NULL, E90_mean REAL NOT NULL,
  Gmean REAL NOT NULL, rho_k REAL NOT NULL);
-- EN 14080 glued laminated timber
INSERT INTO Lib_W_GL (ID, UserID, Mat_Group, Category, Standard, Mat, E, G, gamma, alfa, gamma_M, fm_k, ft_0_k, ft_90_k, fc_0_k, fc_90_k, fv_k, E0_mean, E90_mean, Gmean, rho_k) VALUES
(1, 0, 'Timber', 'Glulam', 'EN 14080', 'GL24h', 11500, 650, 4.2, 0.000005, 1.25, 24, 19.2, 0.5, 24, 2.5, 3.5, 11500, 300, 650, 385),
(2, 0, 'Timber', 'Glulam', 'EN 14080', 'GL28h', 12600, 650, 4.6, 0.000005, 1.25, 28, 22.3, 0.5, 28, 2.5, 3.5, 12600, 300, 650, 425),
(3, 0, 'Timber', 'Glulam', 'EN 14080', 'GL24c', 11000, 650, 4.0, 0.000005, 1.25, 24, 17, 0.5, 21.5, 2.5, 3.5, 11000, 300, 650, 365);

CREATE TABLE Lib_W_LVL (ID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, gamma_M REAL NOT NULL, rho_k REAL NOT NULL, fR_k REAL NOT NULL,
  fm_0_edge REAL NOT NULL, fm_0_flat REAL NOT NULL, ft_0 REAL NOT NULL, ft_90_edge REAL NOT NULL, fc_0 REAL NOT NULL, fc_90_edge REAL NOT NULL,
  fc_90_flat REAL NOT NULL, fv_0_edge REAL NOT NULL, fv_0_flat REAL NOT NULL, E0_mean REAL NOT NULL, E0_05 REAL NOT NULL,
  Gmean_edge REAL NOT NULL, Gmean_flat REAL NOT NULL);
-- EN 14374 laminated veneer lumber, all veneers parallel (S) and with cross veneers (Q)
INSERT INTO Lib_W_LVL (ID, UserID, Mat_Group, Category, Standard, Mat, E, G, gamma, alfa, gamma_M, rho_k, fR_k, fm_0_edge, fm_0_flat, ft_0, ft_90_edge, fc_0, fc_90_edge, fc_90_flat, fv_0_edge, fv_0_flat, E0_mean, E0_05, Gmean_edge, Gmean_flat) VALUES
(1, 0, 'Timber', 'LVL', 'EN 14374', 'LVL 48 P', 13800, 600, 5.1, 0.000005, 1.2, 480, 1.3, 44, 50, 35, 0.8, 35, 6, 1.8, 4.2, 2.3, 13800, 11600, 600, 600),
(2, 0, 'Timber', 'LVL', 'EN 14374', 'LVL 36 C', 10500, 600, 5.1, 0.000005, 1.2, 480, 1.3, 32, 36, 26, 6, 26, 9, 2.2, 4.5, 1.3, 10500, 8800, 600, 120);

CREATE TABLE Lib_W_PLY (ID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, gamma_M REAL NOT NULL, rho_k REAL NOT NULL);
-- EN 636 plywood
INSERT INTO Lib_W_PLY (ID, UserID, Mat_Group, Category, Standard, Mat, E, G, gamma, alfa, gamma_M, rho_k) VALUES
(1, 0, 'Timber', 'Plywood', 'EN 636', 'Softwood plywood F20/10 E40/20', 4000, 350, 4.6, 0.000005, 1.2, 410),
(2, 0, 'Timber', 'Plywood', 'EN 636', 'Birch plywood F40/30 E60/40', 6000, 620, 6.8, 0.000005, 1.2, 630);

CREATE TABLE Lib_S_Car (ID INTEGER PRIMARY KEY, userID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, ny REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, beta_w REAL NOT NULL,
  fy_16 REAL NOT NULL, fu_16 REAL NOT NULL, fy_16_40 REAL NOT NULL, fu_16_40 REAL NOT NULL, eps_y_16_40 REAL NOT NULL, eps_u_16_40 REAL NOT NULL,
  fy_40_100 REAL NOT NULL, fu_40_100 REAL NOT NULL);
-- EN 10025-2 structural steel and EN 10083-2 C45 (quenched and tempered) for screws; gamma in kN/m3
INSERT INTO Lib_S_Car (ID, userID, Mat_Group, Category, Standard, Mat, E, G, ny, gamma, alfa, beta_w, fy_16, fu_16, fy_16_40, fu_16_40, eps_y_16_40, eps_u_16_40, fy_40_100, fu_40_100) VALUES
(1, 0, 'Steel', 'Carbon Steel', 'EN 10025-2', 'S235', 210000, 81000, 0.3, 78.5, 0.000012, 0.8, 235, 360, 225, 360, 0.00107, 0.15, 215, 360),
(2, 0, 'Steel', 'Carbon Steel', 'EN 10025-2', 'S275', 210000, 81000, 0.3, 78.5, 0.000012, 0.85, 275, 430, 265, 410, 0.00126, 0.15, 255, 410),
(3, 0, 'Steel', 'Carbon Steel', 'EN 10025-2', 'S355', 210000, 81000, 0.3, 78.5, 0.000012, 0.9, 355, 490, 345, 470, 0.00164, 0.15, 335, 470),
(4, 0, 'Steel', 'Carbon Steel', 'EN 10083-2', 'C45+QT', 210000, 81000, 0.3, 78.5, 0.000012, 0.9, 490, 700, 430, 650, 0.00205, 0.14, 370, 630);

CREATE TABLE Lib_S_Coa (ID INTEGER PRIMARY KEY, userID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, ny REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, fy REAL, fu REAL);
-- EN 10346 continuously hot-dip coated steel
INSERT INTO Lib_S_Coa (ID, userID, Mat_Group, Category, Standard, Mat, E, G, ny, gamma, alfa, fy, fu) VALUES
(1, 0, 'Steel', 'Coated Steel', 'EN 10346', 'S250GD', 210000, 81000, 0.3, 78.5, 0.000012, 250, 330),
(2, 0, 'Steel', 'Coated Steel', 'EN 10346', 'S280GD', 210000, 81000, 0.3, 78.5, 0.000012, 280, 360),
(3, 0, 'Steel', 'Coated Steel', 'EN 10346', 'S350GD', 210000, 81000, 0.3, 78.5, 0.000012, 350, 420);

CREATE TABLE Lib_S_Stai (ID INTEGER PRIMARY KEY, userID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, ny REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL,
  "Rp0#2_le8" REAL NOT NULL, "Rp1#0_le8" REAL NOT NULL, Rm_le8 REAL NOT NULL);
-- EN 10088-2 stainless steel, cold-rolled strip up to 8 mm
INSERT INTO Lib_S_Stai (ID, userID, Mat_Group, Category, Standard, Mat, E, G, ny, gamma, alfa, "Rp0#2_le8", "Rp1#0_le8", Rm_le8) VALUES
(1, 0, 'Steel', 'Stainless', 'EN 10088-2', '1.4301', 200000, 77000, 0.3, 79, 0.000016, 230, 260, 540),
(2, 0, 'Steel', 'Stainless', 'EN 10088-2', '1.4401', 200000, 77000, 0.3, 80, 0.000016, 240, 270, 530),
(3, 0, 'Steel', 'Stainless', 'EN 10088-2', '1.4571', 200000, 77000, 0.3, 80, 0.000016, 240, 270, 540);

CREATE TABLE Lib_C_C (ID INTEGER PRIMARY KEY, userID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, ny REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, fck REAL NOT NULL,
  fcu_k REAL NOT NULL, fcm REAL NOT NULL, fctm REAL NOT NULL, "fctk_0#05" REAL NOT NULL, "fctk_0#95" REAL NOT NULL, Ecm REAL NOT NULL);
-- EN 1992-1-1 table 3.1
INSERT INTO Lib_C_C (ID, userID, Mat_Group, Category, Standard, Mat, E, G, ny, gamma, alfa, fck, fcu_k, fcm, fctm, "fctk_0#05", "fctk_0#95", Ecm) VALUES
(1, 0, 'Concrete', 'Concrete', 'EN 1992-1-1', 'C20/25', 30000, 12500, 0.2, 25, 0.00001, 20, 25, 28, 2.2, 1.5, 2.9, 30000),
(2, 0, 'Concrete', 'Concrete', 'EN 1992-1-1', 'C25/30', 31000, 12900, 0.2, 25, 0.00001, 25, 30, 33, 2.6, 1.8, 3.3, 31000),
(3, 0, 'Concrete', 'Concrete', 'EN 1992-1-1', 'C30/37', 33000, 13750, 0.2, 25, 0.00001, 30, 37, 38, 2.9, 2.0, 3.8, 33000);

CREATE TABLE Lib_M_Masonry (ID INTEGER PRIMARY KEY, UserID INTEGER NOT NULL, Mat_Group TEXT NOT NULL, Category TEXT NOT NULL, Standard TEXT NOT NULL,
  Mat TEXT NOT NULL, E REAL NOT NULL, G REAL NOT NULL, ny REAL NOT NULL, gamma REAL NOT NULL, alfa REAL NOT NULL, gammaM REAL NOT NULL, Masonry_Type TEXT NOT NULL,
  Brickwork_Class TEXT NOT NULL, Mortar_Class TEXT NOT NULL, Rigidity_Class TEXT NOT NULL, Bed_Joint TEXT NOT NULL, Mortar_Joint TEXT NOT NULL,
  g_t_ratio REAL NOT NULL, pd REAL NOT NULL, fm REAL NOT NULL, fb REAL NOT NULL, K REAL NOT NULL, fk REAL NOT NULL, fvko REAL NOT NULL,
  fvk REAL NOT NULL, fxk1 REAL NOT NULL, fxk2 REAL NOT NULL, phi REAL NOT NULL);
-- EN 1996-1-1: fk = K fb^0.7 fm^0.3, E = 1000 fk, G = 0.4 E; gamma in kg/m3
INSERT INTO Lib_M_Masonry (ID, UserID, Mat_Group, Category, Standard, Mat, E, G, ny, gamma, alfa, gammaM, Masonry_Type, Brickwork_Class, Mortar_Class, Rigidity_Class, Bed_Joint, Mortar_Joint, g_t_ratio, pd, fm, fb, K, fk, fvko, fvk, fxk1, fxk2, phi) VALUES
(1, 0, 'Masonry', 'Masonry', 'EN 1996-1-1', 'Clay brick group 1, M10', 8930, 3572, 0.2, 1800, 0.000006, 2.5, 'Clay', 'Group 1', 'M10', 'Class 1', 'General purpose', 'Filled', 1, 18, 10, 20, 0.55, 8.93, 0.30, 0.30, 0.40, 1.10, 1.5),
(2, 0, 'Masonry', 'Masonry', 'EN 1996-1-1', 'Calcium silicate group 1, M5', 5930, 2372, 0.2, 1800, 0.000008, 2.5, 'Calcium silicate', 'Group 1', 'M5', 'Class 1', 'General purpose', 'Filled', 1, 18, 5, 15, 0.55, 5.93, 0.20, 0.20, 0.40, 0.90, 1.5),
(3, 0, 'Masonry', 'Masonry', 'EN 1996-1-1', 'Concrete block group 2, M10', 4500, 1800, 0.2, 2000, 0.00001, 2.5, 'Aggregate concrete', 'Group 2', 'M10', 'Class 2', 'General purpose', 'Filled', 1, 20, 10, 10, 0.45, 4.50, 0.20, 0.20, 0.25, 0.70, 1.0);

-- Fasteners that nailing plates are fixed with (lengths and depths in mm, yield moment in Nmm, loads in N)
CREATE TABLE Lib_Smart_screw (ID INTEGER PRIMARY KEY, Category TEXT NOT NULL, name TEXT NOT NULL, description TEXT, type TEXT,
  diameter REAL NOT NULL, lenght REAL NOT NULL, Yeld_mom REAL NOT NULL, Withd_load REAL NOT NULL, approval TEXT, service_class INTEGER);
INSERT INTO Lib_Smart_screw (ID, Category, name, description, type, diameter, lenght, Yeld_mom, Withd_load, approval, service_class) VALUES
(1, 'Screw', 'Anchor screw 5x40', 'Screw for nailing plates', 'anchor screw', 5, 40, 5400, 1600, 'ETA-00/0101', 2),
(2, 'Screw', 'Anchor screw 5x60', 'Screw for nailing plates', 'anchor screw', 5, 60, 5400, 2500, 'ETA-00/0101', 2),
(3, 'Nail', 'Ring nail 4x50', 'Annular ringed nail', 'ring nail', 4, 50, 6500, 1300, 'ETA-00/0102', 3);

CREATE TABLE Lib_Smart_Anchor (ID INTEGER PRIMARY KEY, Category TEXT NOT NULL, name TEXT NOT NULL, description TEXT, type TEXT,
  diameter REAL NOT NULL, embed_depth REAL NOT NULL, shear_res REAL NOT NULL, pullout_res REAL NOT NULL, approval TEXT);
INSERT INTO Lib_Smart_Anchor (ID, Category, name, description, type, diameter, embed_depth, shear_res, pullout_res, approval) VALUES
(1, 'Anchor', 'Bolt anchor M10x80', 'Expansion anchor', 'mechanical', 10, 60, 10500, 9000, 'ETA-00/0201'),
(2, 'Anchor', 'Chemical anchor M12x120', 'Threaded rod in resin', 'chemical', 12, 100, 16800, 18500, 'ETA-00/0202');

-- Screws (the SCREWS, MRC, RES and SLS products) ---------------------------------------------------------------------
-- Screws_Type ids: heads 1-4, thread 5, recesses 6-9, tips 10-12, surface treatments 13-14 (as 019 Pdf.cs reads them).
CREATE TABLE Screws_Type (ID INTEGER PRIMARY KEY, type TEXT NOT NULL, name TEXT NOT NULL, picture_ID INTEGER, custom BOOLEAN NOT NULL DEFAULT 0);
INSERT INTO Screws_Type (ID, type, name, picture_ID, custom) VALUES
(1, 'head', 'Countersunk head', 301, 0), (2, 'head', 'Hexagonal head', 302, 0), (3, 'head', 'Round head', 303, 0), (4, 'head', 'Pan head', 304, 0),
(5, 'thread', 'Timber thread 40°', NULL, 0),
(6, 'recess', 'Torx', NULL, 0), (7, 'recess', 'Hexalobular', NULL, 0), (8, 'recess', 'Phillips', NULL, 0), (9, 'recess', 'Pozidriv', NULL, 0),
(10, 'tip', 'Sharp tip', NULL, 0), (11, 'tip', 'Drill tip', NULL, 0), (12, 'tip', 'Cut tip', NULL, 0),
(13, 'surface', 'Zinc plated', NULL, 0), (14, 'surface', 'Uncoated', NULL, 0);

-- Names of the screw types per language (024 Screws_Type_info, keyed by the Screws_Type ID)
CREATE TABLE Screws_Type_info (ID INTEGER PRIMARY KEY, type_ID INTEGER NOT NULL, language_ID INTEGER NOT NULL, name TEXT NOT NULL);
INSERT INTO Screws_Type_info (type_ID, language_ID, name) SELECT ID, 1, name FROM Screws_Type;
INSERT INTO Screws_Type_info (type_ID, language_ID, name) VALUES
(1, 2, 'Testa svasata'), (2, 2, 'Testa esagonale'), (3, 2, 'Testa tonda'), (4, 2, 'Testa bombata'), (13, 2, 'Zincata');

CREATE TABLE Element_Dowel_Type (ID INTEGER PRIMARY KEY, datafile_ID INTEGER, element TEXT, name TEXT, description TEXT,
  type_head_ID INTEGER, type_thread_ID INTEGER, type_recess_ID INTEGER, type_tip_ID INTEGER, surface_treat_ID INTEGER, lib_material_ID INTEGER,
  reamer_option BOOLEAN, washer_option BOOLEAN, predrill_option BOOLEAN, service_class INTEGER, approval TEXT, Color TEXT,
  datsheet_pdf_ID INTEGER, approval_pdf_ID INTEGER, dop_pdf_ID INTEGER, lib_table TEXT, technical_dwg_ID INTEGER);
INSERT INTO Element_Dowel_Type (ID, datafile_ID, element, name, description, type_head_ID, type_thread_ID, type_recess_ID, type_tip_ID, surface_treat_ID, lib_material_ID, reamer_option, washer_option, predrill_option, service_class, approval, Color, datsheet_pdf_ID, approval_pdf_ID, dop_pdf_ID, lib_table, technical_dwg_ID) VALUES
(1, 1, 'Screw', 'Timber screw CS', 'Partially threaded timber screw with countersunk head', 1, 5, 6, 10, 13, 4, 0, 0, 0, 2, 'ETA-00/0001', 'Yellow', 101, 102, 103, 'Lib_S_Car', 201),
(2, 1, 'Screw', 'Timber screw HEX', 'Partially threaded timber screw with hexagonal head, for use with a washer', 2, 5, 7, 11, 14, 2, 0, 1, 1, 3, 'ETA-00/0002', 'Silver', 104, 105, 106, 'Lib_S_Stai', 202),
(3, 1, 'Screw', 'Timber screw RH', 'Fully threaded timber screw with round head', 3, 5, 6, 12, 13, 2, 0, 0, 0, 2, 'ETA-00/0003', 'Yellow', 107, 108, 109, 'Lib_S_Coa', 203);

-- Texts and documents of the screws per language (024 Dowel_type_info, keyed by the dowel ID)
CREATE TABLE Dowel_type_info (ID INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, language_ID INTEGER NOT NULL, name TEXT NOT NULL,
  description TEXT NOT NULL, approval_pdf_ID INTEGER NOT NULL, datsheet_pdf_ID INTEGER NOT NULL, dop_pdf_ID INTEGER NOT NULL, technical_dwg_ID INTEGER NOT NULL);
INSERT INTO Dowel_type_info (ID, element_ID, language_ID, name, description, approval_pdf_ID, datsheet_pdf_ID, dop_pdf_ID, technical_dwg_ID) VALUES
(1, 1, 1, 'Timber screw CS', 'Partially threaded timber screw with countersunk head', 102, 101, 103, 201),
(2, 2, 1, 'Timber screw HEX', 'Partially threaded timber screw with hexagonal head', 105, 104, 106, 202),
(3, 3, 1, 'Timber screw RH', 'Fully threaded timber screw with round head', 108, 107, 109, 203),
(4, 1, 2, 'Vite per legno TS', 'Vite per legno a filetto parziale con testa svasata', 112, 111, 113, 201);

-- Diameters [mm]; my_k [Nm]; fax_k, fhead_k [N/mm2]; ftens_k [kN]; ftor_k [Nm]; rho_a [kg/m3]
CREATE TABLE Screw_diameter (ID INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, d DECIMAL NOT NULL, d1 DECIMAL NOT NULL, dh DECIMAL NOT NULL,
  d_outer DECIMAL NOT NULL, dt DECIMAL NOT NULL, d_shank DECIMAL NOT NULL, I_point DECIMAL NOT NULL, p DECIMAL NOT NULL, i_head DECIMAL NOT NULL,
  d_eff DECIMAL NOT NULL, my_k DECIMAL NOT NULL, fax_k DECIMAL NOT NULL, rho_a1 DECIMAL NOT NULL, fhead_k DECIMAL NOT NULL, rho_a2 DECIMAL NOT NULL,
  ftens_k DECIMAL NOT NULL, ftor_k DECIMAL NOT NULL, rtor_k DECIMAL NOT NULL, rho_a3 DECIMAL NOT NULL, fhead_w_k DECIMAL NOT NULL, kser DECIMAL NOT NULL,
  fy_k DECIMAL NOT NULL, f_r_tor_k DECIMAL NOT NULL, s1_s2_s3 DECIMAL NOT NULL, corrosion_prot INTEGER NOT NULL, length_excel_ID INTEGER NOT NULL);
INSERT INTO Screw_diameter (ID, element_ID, d, d1, dh, d_outer, dt, d_shank, I_point, p, i_head, d_eff, my_k, fax_k, rho_a1, fhead_k, rho_a2, ftens_k, ftor_k, rtor_k, rho_a3, fhead_w_k, kser, fy_k, f_r_tor_k, s1_s2_s3, corrosion_prot, length_excel_ID) VALUES
(1, 1, 6, 3.8, 12, 6, 3.8, 4.3, 6, 3.5, 5, 4.2, 9.5, 11.5, 350, 10.5, 350, 11, 10, 2, 350, 10.5, 1200, 1000, 10, 0, 1, 1),
(2, 1, 8, 5.4, 14.5, 8, 5.4, 5.8, 8, 4.5, 6.5, 5.9, 20, 11, 350, 10, 350, 20, 25, 2, 350, 10, 1600, 1000, 25, 0, 1, 2),
(3, 2, 8, 5.4, 13, 8, 5.4, 5.8, 8, 4.5, 5.5, 5.9, 18, 10.5, 350, 11, 380, 18, 22, 2, 350, 14, 1600, 900, 22, 0, 3, 3),
(4, 2, 10, 6.4, 15, 10, 6.4, 7, 10, 5, 6.5, 7, 36, 10.5, 350, 10, 350, 28, 40, 2, 350, 13, 2000, 900, 40, 0, 3, 4),
(5, 3, 8, 5.3, 11, 8, 5.3, 5.8, 8, 4.5, 6, 5.8, 22, 12, 350, 11, 350, 22, 26, 2, 350, 11, 1600, 1000, 26, 0, 1, 5);

-- Lengths [mm]: l overall, lg threaded
CREATE TABLE Screw_length (ID INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, product_code TEXT NOT NULL, l DECIMAL, lg DECIMAL, lg2 DECIMAL);
INSERT INTO Screw_length (ID, element_ID, product_code, l, lg, lg2) VALUES
(1, 1, 'TSCS06080', 80, 50, 0), (2, 1, 'TSCS06100', 100, 60, 0), (3, 1, 'TSCS06120', 120, 70, 0),
(4, 2, 'TSCS08120', 120, 80, 0), (5, 2, 'TSCS08160', 160, 100, 0), (6, 2, 'TSCS08200', 200, 100, 0),
(7, 3, 'TSHX08120', 120, 80, 0), (8, 3, 'TSHX08160', 160, 100, 0),
(9, 4, 'TSHX10200', 200, 120, 0), (10, 4, 'TSHX10240', 240, 120, 0),
(11, 5, 'TSRH08200', 200, 195, 0), (12, 5, 'TSRH08240', 240, 235, 0), (13, 5, 'TSRH08300', 300, 295, 0);

-- Nailing plates (GARVEDOR) --------------------------------------------------------------------------------------------
-- element is the family GARVEDOR compares with: "Joist Hanger", "Angle Brackets", "Post base".
-- Element_Type.type_ID of a post base: 1 U-shaped, 2 rectangular (as 013 Pdf.cs reads it).
CREATE TABLE Element_Type (ID_element INTEGER PRIMARY KEY, element TEXT NOT NULL, name TEXT NOT NULL, image_ID INTEGER NOT NULL, type_ID INTEGER NOT NULL);
INSERT INTO Element_Type (ID_element, element, name, image_ID, type_ID) VALUES
(1, 'Joist Hanger', 'Joist hanger with outer flanges', 401, 1),
(2, 'Angle Brackets', 'Angle bracket 90', 402, 1),
(3, 'Post base', 'U-shaped post base', 403, 1);

CREATE TABLE Element_3D_Nailing_Plates (ID INTEGER PRIMARY KEY, datafile_ID INTEGER NOT NULL, element TEXT NOT NULL, element_type_ID INTEGER NOT NULL,
  name TEXT NOT NULL, approval TEXT, datsheet_pdf_ID INTEGER NOT NULL, approval_pdf_ID INTEGER NOT NULL, dop_pdf_ID INTEGER NOT NULL,
  reduction_density DECIMAL NOT NULL, associated_density DECIMAL NOT NULL, factor DECIMAL NOT NULL, simplified_geometry BOOLEAN NOT NULL,
  advanced_geometry BOOLEAN NOT NULL, wood_class_name TEXT NOT NULL, wood_class_ID INTEGER NOT NULL, include_geometry TEXT NOT NULL,
  simpl_geom_excel_ID INTEGER, adv_geom_excel_ID INTEGER);
INSERT INTO Element_3D_Nailing_Plates (ID, datafile_ID, element, element_type_ID, name, approval, datsheet_pdf_ID, approval_pdf_ID, dop_pdf_ID, reduction_density, associated_density, factor, simplified_geometry, advanced_geometry, wood_class_name, wood_class_ID, include_geometry, simpl_geom_excel_ID, adv_geom_excel_ID) VALUES
(1, 1, 'Joist Hanger', 1, 'JH outer flanges', 'ETA-00/0301', 121, 122, 123, 0.5, 350, 1, 1, 1, 'C24', 2, 'simplified', 1, 1),
(2, 1, 'Angle Brackets', 2, 'AB 90', 'ETA-00/0302', 124, 125, 126, 0.5, 350, 1, 1, 0, 'C24', 2, 'simplified', 2, NULL),
(3, 1, 'Post base', 3, 'PB U-shaped', 'ETA-00/0303', 127, 128, 129, 0.5, 350, 1, 1, 0, 'C24', 2, 'simplified', 3, NULL);

-- Product codes; their ID is the ID_code of the geometry row and the code_ID of the capacities
CREATE TABLE Product_code (ID INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, name TEXT NOT NULL);
INSERT INTO Product_code (ID, element_ID, name) VALUES
(1, 1, 'JH60100'), (2, 1, 'JH80120'), (3, 2, 'AB9090'), (4, 2, 'AB105105'), (5, 3, 'PB100'), (6, 3, 'PB120');

-- Geometry [mm]
CREATE TABLE Items_Simplified_geom (ID_code INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, product_code_name TEXT NOT NULL,
  height DECIMAL NOT NULL, el_base DECIMAL NOT NULL, side_leght DECIMAL NOT NULL, thickness DECIMAL NOT NULL, wing_depth_joist DECIMAL NOT NULL,
  wing_depth_header DECIMAL NOT NULL, Color TEXT NOT NULL, hcj_min DECIMAL NOT NULL, hch_min DECIMAL NOT NULL, hcj_max DECIMAL NOT NULL,
  hch_max DECIMAL NOT NULL, a DECIMAL NOT NULL, b DECIMAL NOT NULL, a_min DECIMAL NOT NULL, b_min DECIMAL NOT NULL, c DECIMAL NOT NULL,
  t DECIMAL NOT NULL, d DECIMAL NOT NULL, a1 DECIMAL NOT NULL, b1 DECIMAL NOT NULL, t1 DECIMAL NOT NULL, a2 DECIMAL NOT NULL, b2 DECIMAL NOT NULL,
  t2 DECIMAL NOT NULL, lenght1 DECIMAL NOT NULL, lenght2 DECIMAL NOT NULL, hcv_max DECIMAL NOT NULL);
INSERT INTO Items_Simplified_geom (ID_code, element_ID, product_code_name, height, el_base, side_leght, thickness, wing_depth_joist, wing_depth_header, Color, hcj_min, hch_min, hcj_max, hch_max, a, b, a_min, b_min, c, t, d, a1, b1, t1, a2, b2, t2, lenght1, lenght2, hcv_max) VALUES
(1, 1, 'JH60100', 100, 60, 40, 2, 40, 40, 'Silver', 60, 70, 90, 95, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
(2, 1, 'JH80120', 120, 80, 45, 2, 45, 45, 'Silver', 70, 80, 110, 115, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
(3, 2, 'AB9090', 90, 65, 65, 2.5, 0, 0, 'Silver', 0, 0, 0, 40, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 90, 90, 0),
(4, 2, 'AB105105', 105, 90, 90, 3, 0, 0, 'Silver', 0, 0, 0, 50, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 105, 105, 0),
(5, 3, 'PB100', 150, 0, 0, 4, 0, 0, 'Silver', 0, 0, 0, 0, 100, 100, 100, 100, 150, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0),
(6, 3, 'PB120', 150, 0, 0, 4, 0, 0, 'Silver', 0, 0, 0, 0, 120, 120, 120, 120, 150, 4, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0);

-- Points of the joist hanger for the 3D view [mm]; element_ID is the plate's adv_geom_excel_ID
CREATE TABLE Items_Advanced_Geom (ID_code INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, product_code_name TEXT NOT NULL,
  Joist_left_x DECIMAL NOT NULL, Joist_left_y DECIMAL NOT NULL, Joist_left_z DECIMAL NOT NULL, Joist_right_x DECIMAL NOT NULL,
  Joist_right_y DECIMAL NOT NULL, Joist_right_z DECIMAL NOT NULL, Header_left_x DECIMAL NOT NULL, Header_left_y DECIMAL NOT NULL,
  Header_left_z DECIMAL NOT NULL, Header_right_x DECIMAL NOT NULL, Header_right_y DECIMAL NOT NULL, Header_right_z DECIMAL NOT NULL);
INSERT INTO Items_Advanced_Geom (ID_code, element_ID, product_code_name, Joist_left_x, Joist_left_y, Joist_left_z, Joist_right_x, Joist_right_y, Joist_right_z, Header_left_x, Header_left_y, Header_left_z, Header_right_x, Header_right_y, Header_right_z) VALUES
(1, 1, 'JH60100', -30, 20, 20, 30, 20, 20, -70, 60, 0, 70, 60, 0);

-- Conditions of use: connection, load direction and nail pattern that a capacity holds for. DoCalc walks a product's
-- nail patterns ('maximum', 'minimum') and finds a capacity by load alone, so each nail pattern of a product holds the
-- conditions of one connection type.
CREATE TABLE Condition_use (ID INTEGER PRIMARY KEY, element_ID INTEGER NOT NULL, type_connection TEXT NOT NULL, type_load TEXT NOT NULL,
  product_material_ID INTEGER NOT NULL, nail_pattern TEXT NOT NULL, ref_stat_conf TEXT, eccentricity_ratio DECIMAL NOT NULL, cond_use_excel_ID INTEGER NOT NULL);
INSERT INTO Condition_use (ID, element_ID, type_connection, type_load, product_material_ID, nail_pattern, ref_stat_conf, eccentricity_ratio, cond_use_excel_ID) VALUES
(1, 1, 'wood to wood', 'downward shear', 1, 'maximum', NULL, 0, 1),
(2, 1, 'wood to wood', 'upward shear', 1, 'maximum', NULL, 0, 2),
(3, 1, 'wood to wood', 'downward shear', 1, 'minimum', NULL, 0, 3),
(4, 2, 'wood to wood', 'F1', 1, 'maximum', 'Free rotation', 1, 4),
(5, 2, 'wood to wood', 'F2', 1, 'maximum', 'Free rotation', 1, 5),
(6, 2, 'wood to wood', 'F3', 1, 'maximum', 'Free rotation', 1, 6),
(7, 2, 'wood to wood', 'F4', 1, 'maximum', 'Free rotation', 1, 7),
(8, 2, 'wood to wood', 'F5', 1, 'maximum', 'Free rotation', 1, 8),
(10, 2, 'wood to concrete', 'F1', 1, 'minimum', 'Free rotation', 1, 10),
(11, 3, 'wood to concrete', 'F1', 1, 'maximum', NULL, 0, 11),
(12, 3, 'wood to concrete', 'F2', 1, 'maximum', NULL, 0, 12),
(13, 3, 'wood to concrete', 'H1', 1, 'maximum', NULL, 0, 13),
(14, 3, 'wood to concrete', 'H2', 1, 'maximum', NULL, 0, 14),
(15, 3, 'wood to ground', 'F1', 1, 'minimum', NULL, 0, 15);

-- What a condition allows: member materials (select_all = every row of the library) and fasteners
CREATE TABLE Condition_lib (ID INTEGER PRIMARY KEY, cond_use_ID INTEGER NOT NULL, type TEXT NOT NULL, select_table TEXT NOT NULL,
  select_ID INTEGER NOT NULL, select_all BOOLEAN NOT NULL);
INSERT INTO Condition_lib (cond_use_ID, type, select_table, select_ID, select_all)
SELECT c.ID, v.column1, v.column2, v.column3, v.column4 FROM Condition_use c,
  (VALUES ('material header', 'Lib_W_SO', 0, 1), ('material header', 'Lib_W_GL', 0, 1), ('material header', 'Lib_W_LVL', 0, 1),
          ('material joist', 'Lib_W_SO', 0, 1), ('material joist', 'Lib_W_GL', 0, 1),
          ('fastener header', 'Lib_Smart_screw', 2, 0), ('fastener joist', 'Lib_Smart_screw', 1, 0)) v
WHERE c.element_ID = 1;
INSERT INTO Condition_lib (cond_use_ID, type, select_table, select_ID, select_all)
SELECT c.ID, v.column1, v.column2, v.column3, v.column4 FROM Condition_use c,
  (VALUES ('material header', 'Lib_W_SO', 0, 1), ('material header', 'Lib_W_GL', 0, 1),
          ('material angleb', 'Lib_W_SO', 0, 1), ('material angleb', 'Lib_W_GL', 0, 1),
          ('fastener header', 'Lib_Smart_screw', 2, 0), ('fastener joist', 'Lib_Smart_screw', 2, 0)) v
WHERE c.element_ID = 2 AND c.type_connection = 'wood to wood';
INSERT INTO Condition_lib (cond_use_ID, type, select_table, select_ID, select_all)
SELECT c.ID, v.column1, v.column2, v.column3, v.column4 FROM Condition_use c,
  (VALUES ('material header', 'Lib_C_C', 0, 1), ('material angleb', 'Lib_W_SO', 0, 1), ('material angleb', 'Lib_W_GL', 0, 1),
          ('fastener header', 'Lib_Smart_Anchor', 1, 0), ('fastener joist', 'Lib_Smart_screw', 2, 0)) v
WHERE c.element_ID = 2 AND c.type_connection = 'wood to concrete';
INSERT INTO Condition_lib (cond_use_ID, type, select_table, select_ID, select_all)
SELECT c.ID, v.column1, v.column2, v.column3, v.column4 FROM Condition_use c,
  (VALUES ('material joist', 'Lib_W_SO', 0, 1), ('material joist', 'Lib_W_GL', 0, 1),
          ('fastener post', 'Lib_Smart_screw', 3, 0), ('fastener header', 'Lib_Smart_Anchor', 2, 0)) v
WHERE c.element_ID = 3;

-- Characteristic capacities [kN] per condition and product
CREATE TABLE Items_capacity (ID INTEGER PRIMARY KEY, code_ID INTEGER NOT NULL, cond_use_ID INTEGER NOT NULL, capacity_header DECIMAL NOT NULL,
  capacity_joist DECIMAL NOT NULL, capacity_fi DECIMAL NOT NULL, distance_ei DECIMAL NOT NULL, product_code TEXT NOT NULL);
INSERT INTO Items_capacity (code_ID, cond_use_ID, capacity_header, capacity_joist, capacity_fi, distance_ei, product_code) VALUES
(1, 1, 14.2, 12.8, 0, 0, 'JH60100'), (2, 1, 18.6, 16.9, 0, 0, 'JH80120'),
(1, 2, 6.1, 5.4, 0, 0, 'JH60100'), (2, 2, 7.9, 7.2, 0, 0, 'JH80120'),
(1, 3, 9.5, 8.3, 0, 0, 'JH60100'), (2, 3, 12.4, 11.0, 0, 0, 'JH80120'),
(3, 4, 0, 0, 6.8, 0, 'AB9090'), (4, 4, 0, 0, 9.2, 0, 'AB105105'),
(3, 5, 0, 0, 3.1, 0, 'AB9090'), (4, 5, 0, 0, 4.4, 0, 'AB105105'),
(3, 6, 0, 0, 2.7, 0, 'AB9090'), (4, 6, 0, 0, 3.6, 0, 'AB105105'),
(3, 7, 0, 0, 5.2, 0, 'AB9090'), (4, 7, 0, 0, 6.9, 0, 'AB105105'),
(3, 8, 0, 0, 5.2, 0, 'AB9090'), (4, 8, 0, 0, 6.9, 0, 'AB105105'),
(3, 10, 0, 0, 5.9, 0, 'AB9090'), (4, 10, 0, 0, 8.1, 0, 'AB105105'),
(5, 11, 0, 0, 40.5, 30, 'PB100'), (6, 11, 0, 0, 52.0, 35, 'PB120'),
(5, 12, 0, 0, 12.3, 30, 'PB100'), (6, 12, 0, 0, 15.8, 35, 'PB120'),
(5, 13, 0, 0, 4.8, 30, 'PB100'), (6, 13, 0, 0, 6.2, 35, 'PB120'),
(5, 14, 0, 0, 4.8, 30, 'PB100'), (6, 14, 0, 0, 6.2, 35, 'PB120'),
(5, 15, 0, 0, 36.0, 30, 'PB100'), (6, 15, 0, 0, 47.0, 35, 'PB120');

-- Help menu (word keys 1100-1102; the files are <language ID>-<word ID, 4 digits>.pdf)
CREATE TABLE HelpItems (ID INTEGER PRIMARY KEY, wordID INTEGER NOT NULL, NP BOOLEAN NOT NULL, Screws BOOLEAN NOT NULL);
INSERT INTO HelpItems (ID, wordID, NP, Screws) VALUES (1, 1100, 1, 1), (2, 1101, 0, 1), (3, 1102, 1, 0);
