-- seed.sql: the plainest master data the PartMaster jobs need (load after schema.sql).
-- No parts, documents or workflow runs: those are made by using the program.
-- Re-running this file on the same database changes nothing.
-- Value conventions taken from the code: 2 = part (GENEALOGY.OBJECT, LEVEL_MASTER.OBJECT,
-- CUSTOMIZE_OBJECT / _VIEW / _GROUP, OBJ_TYPE, OBJECT_TYPE), GENO_KEY 8 = root of the part tree.

-- users: admin (all rights) and clerk (read only, someone to route work to)
insert into user_mstr (login_name, user_name, ext_mail_id, wbs_view_file_id, auto_refresh_ws, is_active) values
    ('admin', 'Administrator', 'admin@localhost', null, 0, 1),
    ('clerk', 'Clerk', 'clerk@localhost', null, 0, 1)
on conflict do nothing;

-- one plant, and both users work in it
insert into plant_master (plant_id, plant_code, plant_desc) values (1, 'P1', 'Plant 1') on conflict do nothing;
-- a second plant parts can be extended to (Part Details: Extend to plants)
insert into plant_master (plant_id, plant_code, plant_desc) values (2, 'P2', 'Plant 2') on conflict do nothing;
insert into plant_user_master (plant_id, plant_code, login_name) values (1, 'P1', 'admin'), (1, 'P1', 'clerk') on conflict do nothing;

-- each user's first personal folder of parts (FOLDER_TYPE 2), as the product's explorer made it: parts can be sent to it
insert into explorer_folder (folder_name, rule_desc, login_name, folder_type)
select 'My parts', '', u.login_name, 2
  from (values ('admin'), ('clerk')) as u(login_name)
 where not exists (select 1 from explorer_folder f where f.login_name = u.login_name and f.folder_type = 2);

-- part genealogy levels: level 0 = the root category, level 1 = the part group
insert into level_master (object, level_number, level_field_name) values
    (2, 0, 'PART_CATEGORY'),
    (2, 1, 'PART_GROUP')
on conflict do nothing;

-- part genealogy tree: root 8 PARTS with children 9 PARTS/MECH and 10 PARTS/ELEC
insert into genealogy (geno_key, parent_geno_key, object, object_category, level_number, level_code,
                       level_description, genealogy_string, gen_str_disp_style_code, is_hidden_in_tree, small_icon_file_id) values
    (8,  0, 2, null, 0, 'PARTS', 'Parts',            'PARTS',      'PARTS',      0, null),
    (9,  8, 2, null, 1, 'MECH',  'Mechanical parts', 'PARTS/MECH', 'PARTS/MECH', 0, null),
    (10, 8, 2, null, 1, 'ELEC',  'Electrical parts', 'PARTS/ELEC', 'PARTS/ELEC', 0, null)
on conflict do nothing;

-- part types: STD is not an assembly, ASM is
insert into part_type_master (part_type_id, part_type_code, part_type_desc, is_assembly) values
    (1, 'STD', 'Standard part', 0),
    (2, 'ASM', 'Assembly', 1)
on conflict do nothing;

-- units of measure (code, text)
insert into uom_mstr (uom_code, uom) values
    ('NOS', 'Numbers'),
    ('KG',  'Kilogram'),
    ('MM',  'Millimetre')
on conflict do nothing;

-- revision series 1: internal revisions 0..5 shown as A..F
insert into rev_series_hdr_mst (rev_series_id, rev_series, descr) values (1, 'A-F', 'Revisions A to F') on conflict do nothing;
insert into rev_series_dtl_mstr (rev_series_id, internal_rev_no, external_rev_no) values
    (1, 0, 'A'), (1, 1, 'B'), (1, 2, 'C'), (1, 3, 'D'), (1, 4, 'E'), (1, 5, 'F')
on conflict do nothing;

-- part settings: that series, part numbers typed by hand, no document-number rules
insert into config_part (rev_series_id, part_num_autogen, rel_part_on_doc_rel, rev_part_on_bom_rev, doc_no_eqlto_part_no,
                         doc_no_eqlto_part_no_part_type, doc_no_eqlto_part_no_geno_code, increase_part_rev_no_on_bom_rev)
select 1, 0, 0, 0, 0, 0, 0, 0 where not exists (select 1 from config_part);

-- change requests are not required for parts
insert into config_cr (is_cr_req_part) select 0 where not exists (select 1 from config_cr);
insert into sys_config (search_results) select 500 where not exists (select 1 from sys_config);

-- a source and a vendor
insert into source_master (source_id, source_code, source_name) values (1, 'BUY', 'Bought out') on conflict do nothing;
insert into vendor_hdr_mst (vendor_code, vendor_name) values ('V001', 'Acme Supplies') on conflict do nothing;

-- a shape with two dimensions (Diameter, Length in mm)
insert into shape_master (shape_id, shape_code, shape_desc, dimension1, dimension2, uom_code) values
    (1, 'ROD', 'Round rod', 'Diameter', 'Length', 'MM')
on conflict do nothing;

-- workflow 1 with two stages and team 1 using it: stage 1 Review (clerk) -> stage 2 Approve (admin)
insert into wf_stage_det (wf_id, stage_id, stage_name) values (1, 1, 'Review'), (1, 2, 'Approve') on conflict do nothing;
insert into wf_team_mst (wf_team_id, wf_team_name, wf_id, status) values (1, 'PART-APPROVAL', 1, 1) on conflict do nothing;
insert into wf_team_stage_det (wf_team_id, stage_id, stage_name, stage_type, approval_of_parallel_stages, accepted, rejected, moreinfo, time_allot, is_cond) values
    (1, 1, 'Review',  1, 0, 2, 1, 1, 2, 0),
    (1, 2, 'Approve', 2, 0, 0, 1, 1, 2, 0)
on conflict do nothing;
insert into wf_team_stage_users (wf_team_id, stage_id, login_name) values (1, 1, 'clerk'), (1, 2, 'admin') on conflict do nothing;

-- per-node part defaults: type STD, unit NOS, any part number length; MECH parts need the workflow of team 1
insert into dp_level_part (geno_key, default_doc_geno_key, part_length, part_type_id, uom_code, rev_series_id, work_flow_team_id,
                           is_wf_reqd, is_design_driven, is_assembly_driven, is_assembly, is_configurable, is_approval_reqd,
                           is_cir_ref_reqd, part_num_tmpl_id, can_change_num_logic) values
    (8,  null, 0, 1, 'NOS', 1, null, 0, 0, 0, 0, 0, 0, 0, null, 1),
    (9,  null, 0, 1, 'NOS', 1, 1,    1, 0, 0, 0, 0, 1, 0, null, 1),
    (10, null, 0, 1, 'NOS', 1, null, 0, 0, 0, 0, 0, 0, 0, null, 1)
on conflict do nothing;

-- rights on every part genealogy node: admin everything, clerk read only
insert into sec_genealogy_user (geno_key, login_name, can_read, can_create, can_edit, can_delete, can_approve,
                                can_revise, can_obsolete, can_revoke, can_admin)
select g.geno_key, u.login_name, 1, a, a, a, a, a, a, a, a
  from genealogy g
 cross join (values ('admin', 1), ('clerk', 0)) as u(login_name, a)
 where g.object = 2
on conflict do nothing;

-- property grid groups of the part screens (the last two names are looked up by the code)
insert into object_geno_group (group_id, group_description, customize_group) values
    (1, 'Basic Details', 2),
    (2, 'Other Details', 2),
    (3, 'Custom Details', 2),
    (4, 'Plant Related Data', 2)
on conflict do nothing;

-- the part view the code looks up by name
insert into object_geno_views (view_id, view_name, is_basic, customize_view) values (1, 'Part-Basic', 1, 2) on conflict do nothing;

-- part fields the New Part screen handles, with captions, and the same in the Part-Basic view of every part node
with f (sl_no, field_name, field_description, is_mandatory, group_id) as (values
    (1,  'PART_NO',              'Part No',                     1, 1),
    (2,  'PART_DESC',            'Description',                 1, 1),
    (3,  'PART_LONG_DESC',       'Long Description',            0, 1),
    (4,  'GENO_KEY',             'Genealogy',                   0, 1),
    (5,  'PART_TYPE_CODE',       'Part Type',                   1, 1),
    (6,  'UOM',                  'UOM',                         1, 1),
    (7,  'EXTERNAL_REV_NO',      'Revision',                    0, 1),
    (8,  'VALID_FROM',           'Valid From',                  0, 1),
    (9,  'END_OF_LIFE',          'End Of Life',                 0, 1),
    (10, 'SOURCE_NAME',          'Source',                      0, 2),
    (11, 'SHAPE_CODE',           'Shape',                       0, 2),
    (12, 'MANUFACTURER_PART_NO', 'Manufacturer Part No',        0, 2),
    (13, 'CLBTR_PART_NO',        'Collaborator Part No',        0, 2),
    (14, 'COST',                 'Cost',                        0, 2),
    (15, 'UNIT_WEIGHT',          'Unit Weight',                 0, 2),
    (16, 'WEIGHT_UOM',           'Weight UOM',                  0, 2),
    (17, 'IS_ASSEMBLY',          'Assembly',                    0, 2),
    (18, 'IS_DESIGN_DRIVEN',     'Design Driven',               0, 2),
    (19, 'IS_ASSEMBLY_DRIVEN',   'Assembly Driven',             0, 2),
    (20, 'IS_CONFIGURABLE',      'Configurable',                0, 2),
    (21, 'IS_APPROVAL_REQD',     'Approval Required',           0, 2),
    (22, 'IS_CIR_REF_REQD',      'Circular Reference Required', 0, 2),
    (23, 'IS_WF_REQD',           'Workflow Required',           0, 2)
), master as (
    insert into object_field_mstr (customize_object, field_name, field_description, is_mandatory, is_correspondence, doc_basic, corr_basic, group_id)
    select 2, f.field_name, f.field_description, f.is_mandatory, 0, 0, 0, f.group_id from f
    on conflict do nothing
)
insert into object_geno_fields (geno_key, view_id, field_name, group_id, is_mandatory, default_value, default_value_internal,
                                default_value_internal_id, is_correspondence, is_selected_view, is_modified, is_custom,
                                sl_no, display, customize_object)
select g.geno_key, 1, f.field_name, f.group_id, f.is_mandatory, null, null, null, 0, 1, 0, 0, f.sl_no, 1, 2
  from genealogy g
 cross join f
 where g.object = 2
   and not exists (select 1 from object_geno_fields x
                    where x.geno_key = g.geno_key and x.view_id = 1 and x.field_name = f.field_name and x.customize_object = 2);

-- custom characteristic MATERIAL (text, 50) in class PART-PROPERTIES, for parts from the root down
insert into custom_char_mstr (char_id, char_name, field_name, table_id, is_mandatory, data_type, field_size, decimal_size, lov_type, default_value, is_obsolete) values
    (1, 'MATERIAL', 'CHAR_MATERIAL', 1, 0, 1, 50, 0, 0, null, 0)
on conflict do nothing;
insert into custom_class_mstr (class_id, class_name) values (1, 'PART-PROPERTIES') on conflict do nothing;
insert into custom_class_char_mstr (class_id, char_id) values (1, 1) on conflict do nothing;
insert into custom_obj_type_class_link (o_c_link_id, class_id, obj_type, obj_type_id) values (1, 1, 2, 8) on conflict do nothing;
alter table custom_object_char_details add column if not exists char_material varchar;

-- plant attribute ROHS (text, 10), shown on the part screens
insert into attribute_master (attribute_id, attribute_name, attribute_label, data_type, lov_type, field_size, decimal_size, mandatory, default_value, visible) values
    (1, 'ROHS', 'RoHS', 1, 0, 10, 0, 0, null, 1)
on conflict do nothing;
alter table object_attribute_values add column if not exists rohs varchar;

-- identities continue after the seeded ids
do $$
begin
    perform setval(pg_get_serial_sequence('plant_master', 'plant_id'), greatest((select max(plant_id) from plant_master), 1));
    perform setval(pg_get_serial_sequence('genealogy', 'geno_key'), greatest((select max(geno_key) from genealogy), 10));
    perform setval(pg_get_serial_sequence('part_type_master', 'part_type_id'), greatest((select max(part_type_id) from part_type_master), 1));
    perform setval(pg_get_serial_sequence('rev_series_hdr_mst', 'rev_series_id'), greatest((select max(rev_series_id) from rev_series_hdr_mst), 1));
    perform setval(pg_get_serial_sequence('source_master', 'source_id'), greatest((select max(source_id) from source_master), 1));
    perform setval(pg_get_serial_sequence('shape_master', 'shape_id'), greatest((select max(shape_id) from shape_master), 1));
    perform setval(pg_get_serial_sequence('wf_team_mst', 'wf_team_id'), greatest((select max(wf_team_id) from wf_team_mst), 1));
    perform setval(pg_get_serial_sequence('object_geno_group', 'group_id'), greatest((select max(group_id) from object_geno_group), 1));
    perform setval(pg_get_serial_sequence('object_geno_views', 'view_id'), greatest((select max(view_id) from object_geno_views), 1));
    perform setval(pg_get_serial_sequence('custom_char_mstr', 'char_id'), greatest((select max(char_id) from custom_char_mstr), 1));
    perform setval(pg_get_serial_sequence('custom_class_mstr', 'class_id'), greatest((select max(class_id) from custom_class_mstr), 1));
    perform setval(pg_get_serial_sequence('custom_obj_type_class_link', 'o_c_link_id'), greatest((select max(o_c_link_id) from custom_obj_type_class_link), 1));
    perform setval(pg_get_serial_sequence('attribute_master', 'attribute_id'), greatest((select max(attribute_id) from attribute_master), 1));
end $$;


-- master data of the product's modules (src/Platform)
-- NumberGenerator
-- Part numbers of module 2 (parts): the New Part screen hands over the level codes of the chosen genealogy
-- (LEVEL_MASTER, OBJECT 2) and gets the template with them; the part replace screen hands over none and
-- gets the plain one.
insert into number_template (template_id, template_name, module_id, object_type, template_format, seq_start, priority, is_active) values
    (3, 'Part number by genealogy',  2, '2', '<PART_CATEGORY>-<PART_GROUP>-#####', 1, 1, 1),
    (4, 'Part number',               2, '2', 'PRT-######',                         1, 2, 1)
on conflict do nothing;

do $$
begin
    perform setval(pg_get_serial_sequence('number_template', 'template_id'), greatest((select max(template_id) from number_template), 1));
end $$;

-- Document
-- document genealogy (GENEALOGY.OBJECT 0): root 50 DOCS with 51 DOCS/DRG and 52 DOCS/SPEC
insert into genealogy (geno_key, parent_geno_key, object, object_category, level_number, level_code,
                       level_description, genealogy_string, gen_str_disp_style_code, is_hidden_in_tree, small_icon_file_id) values
    (50, 0,  0, null, 0, 'DOCS', 'Documents',      'DOCS',      'DOCS',      0, null),
    (51, 50, 0, null, 1, 'DRG',  'Drawings',       'DOCS/DRG',  'DOCS/DRG',  0, null),
    (52, 50, 0, null, 1, 'SPEC', 'Specifications', 'DOCS/SPEC', 'DOCS/SPEC', 0, null)
on conflict do nothing;

do $$
begin
    perform setval(pg_get_serial_sequence('genealogy', 'geno_key'), greatest((select max(geno_key) from genealogy), 1));
end $$;

-- rights on the document nodes: the same as the users have on the root of the part tree
insert into sec_genealogy_user (geno_key, login_name, can_read, can_create, can_edit, can_delete, can_approve,
                                can_revise, can_obsolete, can_revoke, can_admin)
select g.geno_key, s.login_name, s.can_read, s.can_create, s.can_edit, s.can_delete, s.can_approve,
       s.can_revise, s.can_obsolete, s.can_revoke, s.can_admin
  from genealogy g
 cross join sec_genealogy_user s
 where g.object = 0 and g.geno_key in (50, 51, 52) and s.geno_key = 8
on conflict do nothing;

-- the documents of parts go to DOCS/DRG unless a part node names another node
update dp_level_part set default_doc_geno_key = 51 where default_doc_geno_key is null;

-- sheet sizes
insert into doc_size_mstr (sht_size, sht_desc) values
    ('A4', 'A4 (210 x 297 mm)'), ('A3', 'A3 (297 x 420 mm)'), ('A2', 'A2 (420 x 594 mm)'),
    ('A1', 'A1 (594 x 841 mm)'), ('A0', 'A0 (841 x 1189 mm)')
on conflict do nothing;

-- WMstLogics
-- the seeded rod (shape 1, Diameter x Length in MM): its length in metres; the seeded source 1 buys from V001
insert into shape_conv_type (con_id, shape_id, input_uom, con_type, con_uom, con_formula, con_fact) values
    (1, 1, 'MM', 'Length', 'M', 'Length / 1000', 0.001)
on conflict do nothing;

insert into source_approved_vendors (source_id, vendor_code, is_approved) values (1, 'V001', 1) on conflict do nothing;

do $$
begin
    perform setval(pg_get_serial_sequence('shape_conv_type', 'con_id'), greatest((select max(con_id) from shape_conv_type), 1));
end $$;

-- LevelManager
insert into config_level (default_task_geno_key)
select 8 where not exists (select 1 from config_level);
